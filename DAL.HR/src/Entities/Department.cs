namespace DAL.HR.Entities;

/// <summary>
/// Organisation department (Employee.DepartmentCode).
/// </summary>
public class Department
{
    public string DepartmentCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
