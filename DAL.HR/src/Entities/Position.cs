namespace DAL.HR.Entities;

/// <summary>
/// Job position (Employee.PositionCode, promotion old/new position).
/// </summary>
public class Position
{
    public string PositionCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
