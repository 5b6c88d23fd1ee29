namespace DAL.HR.Entities;

/// <summary>
/// Work location (Employee.LocationCode, promotion old/new location).
/// </summary>
public class Location
{
    public byte LocationCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
