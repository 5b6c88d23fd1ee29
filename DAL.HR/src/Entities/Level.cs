namespace DAL.HR.Entities;

/// <summary>
/// Job level (Employee.LevelCode, promotion old/new level).
/// </summary>
public class Level
{
    public byte LevelCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
