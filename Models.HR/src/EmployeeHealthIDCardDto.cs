namespace Models.HR;

/// <summary>
/// An employee's health ID card; the grid and save DTOs share these fields.
/// </summary>
public class EmployeeHealthIDCardDto
{
    public int EmployeeCode { get; set; }
    public string CardNumber { get; set; }
    public string IssuePlace { get; set; }
    public DateTime? IssueDate { get; set; }
    public string IssueDateHijri { get; set; }
    public DateTime? ExpireDate { get; set; }
    public string ExpireDateHijri { get; set; }
    public int? HealthIDTypeCode { get; set; }
}
