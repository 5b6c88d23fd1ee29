namespace DAL.HR.Entities;

/// <summary>
/// A sign-in user, optionally linked to an employee.
/// </summary>
public class SecurityUser
{
    public int SecurityUserCode { get; set; }
    public int? EmployeeCode { get; set; }
    public string UserName { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
