using SharedKernel.Global.Entities;

namespace DAL.HR.Entities;

/// <summary>
/// Criminal record certificate of an employee; one row per employee.
/// </summary>
public class EmployeeCriminalInvestigation
{
    public int EmployeeCode { get; set; }
    public string CardNumber { get; set; }
    public DateTime? IssueDate { get; set; }
    public string IssueDateHijri { get; set; }
    public DateTime? ExpireDate { get; set; }
    public string ExpireDateHijri { get; set; }
    public string IssuePlace { get; set; }
    public Audit Audit { get; set; }

    public virtual Employee EmployeeCodeNavigation { get; set; }
}
