namespace DAL.HR.Entities;

/// <summary>
/// Organisation section (Employee.SectionCode, promotion old/new section).
/// </summary>
public class Section
{
    public string SectionCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
