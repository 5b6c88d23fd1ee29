/*
 * Grid row of an employee's criminal investigation card, with its issue and expiry dates carried
 * as strings.
 */
namespace Models.HR;

public class EmployeeCriminalInvestigationGridDto
{
    public int EmployeeCode { get; set; }
    public string EmployeeName { get; set; }
    public string CardNumber { get; set; }
    public string IssueDateStr { get; set; }
    public string ExpireDateStr { get; set; }
    public string IssuePlace { get; set; }
}
