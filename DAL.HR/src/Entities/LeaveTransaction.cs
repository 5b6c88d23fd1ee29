/*
 * Vacation record tied to an employee and a byte VacationCode. It stores a from/to range both as
 * DateTime values and as Hijri strings, along with day counts and status flags.
 */
namespace DAL.HR.Entities;

/// <summary>
/// A vacation taken by an employee (table LeaveTransaction); Serial is the payroll row key.
/// </summary>
public class LeaveTransaction
{
    public int LeaveTransactionCode { get; set; }
    public double Serial { get; set; }
    public int EmployeeCode { get; set; }
    public byte? VacationCode { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string FromDateHijri { get; set; }
    public string ToDateHijri { get; set; }
    public string Comment { get; set; }
    /// <summary>
    /// DaysCount and ADaysCount are doubles, so half days fit. Nothing here derives them from
    /// FromDate and ToDate.
    /// </summary>
    public double? DaysCount { get; set; }
    public double? VacationRequestSerial { get; set; }
    public byte? MainType { get; set; }
    public bool? Return { get; set; }
    public bool? RequiredReturnNotification { get; set; }
    public bool? FCClosed { get; set; }
    public byte? VacationStatusCode { get; set; }
    public double? ADaysCount { get; set; }
    public double? PenaltySerial { get; set; }
    public AuditNavigation AuditNavigation { get; set; }
}
