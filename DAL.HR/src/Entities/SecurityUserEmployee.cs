namespace DAL.HR.Entities;

/// <summary>
/// Grants a user access to an employee.
/// </summary>
public class SecurityUserEmployee
{
    public int SecurityUserCode { get; set; }
    public int EmployeeCode { get; set; }
}
