namespace DAL.HR.Entities;

/// <summary>
/// A branch setting stored as text under its key.
/// </summary>
public class ConfigParameter
{
    public string ConfigKey { get; set; }
    public string ConfigValue { get; set; }
}
