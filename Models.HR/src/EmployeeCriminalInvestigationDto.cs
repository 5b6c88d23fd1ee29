namespace Models.HR;

public class EmployeeCriminalInvestigationDto
{
    public int EmployeeCode { get; set; }
    public string CardNumber { get; set; }
    public DateTime? IssueDate { get; set; }
    public string IssueDateHijri { get; set; }
    public DateTime? ExpireDate { get; set; }
    public string ExpireDateHijri { get; set; }
    public string IssuePlace { get; set; }
    /// <summary>
    /// The stored employee code, sent back on edit so that Save can refuse a change of employee.
    /// </summary>
    public int? OldValue { get; set; }
}
