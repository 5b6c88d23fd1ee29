using SharedKernel.Global.Entities;

namespace DAL.HR.Entities.Personal;

/// <summary>
/// A change of an employee's marital status.
/// </summary>
public class ChangeMaritalStatus
{
    public int ChangeMaritalStatusCode { get; set; }
    public int EmployeeCode { get; set; }
    /// <summary>The employee's new marital status.</summary>
    public byte? MaritalCode { get; set; }
    public Audit Audit { get; set; }
}
