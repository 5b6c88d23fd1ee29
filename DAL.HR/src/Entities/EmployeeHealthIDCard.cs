using SharedKernel.Global.Entities;

namespace DAL.HR.Entities;

/// <summary>
/// Health ID card of an employee; one row per employee.
/// </summary>
public class EmployeeHealthIDCard
{
    public int EmployeeCode { get; set; }
    public string CardNumber { get; set; }
    public string IssuePlace { get; set; }
    public DateTime? IssueDate { get; set; }
    public string IssueDateHijri { get; set; }
    public DateTime? ExpireDate { get; set; }
    public string ExpireDateHijri { get; set; }
    public int? HealthIDTypeCode { get; set; }
    public Audit Audit { get; set; }
}
