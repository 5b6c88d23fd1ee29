namespace DAL.HR.Entities;

/// <summary>
/// Organisation division (Employee.DivisionCode).
/// </summary>
public class Division
{
    public string DivisionCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
