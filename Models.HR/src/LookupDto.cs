namespace Models.HR;

/// <summary>
/// A code and its names, one item of a fixed lookup list.
/// </summary>
public class LookupDto
{
    public string Code { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
