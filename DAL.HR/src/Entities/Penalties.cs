/*
 * Penalty row for one employee. It names a PenaltiesList entry through a short PenaltyCode and
 * stores amounts, a payroll year and period, approval flags and event details.
 */
namespace DAL.HR.Entities;

/// <summary>
/// A penalty given to an employee (table Penalties); Serial is the payroll row key.
/// </summary>
public class Penalties
{
    public int EmployeePenaltyCode { get; set; }
    public double Serial { get; set; }
    public int EmployeeCode { get; set; }
    /// <summary>
    /// A non-nullable short, so an unset penalty code reads as 0 rather than null.
    /// </summary>
    public short PenaltyCode { get; set; }
    public bool? Once { get; set; }
    public DateTime? Date { get; set; }
    public double? Amount { get; set; }
    /// <summary>
    /// Period is a byte and PYear is a short. OriginalPeriod and OriginalPYear keep a second year
    /// and period of the same types.
    /// </summary>
    public byte? Period { get; set; }
    public short? PYear { get; set; }
    public string EventDescription { get; set; }
    public bool? Abate { get; set; }
    public byte? MainType { get; set; }
    public short? OriginalPYear { get; set; }
    public byte? OriginalPeriod { get; set; }
    /// <summary>
    /// Same double type as Serial, so it can hold another payroll row key.
    /// </summary>
    public double? LinkSerial { get; set; }
    public bool? Closed { get; set; }
    public double? AmountValue { get; set; }
    public bool? AccApproved { get; set; }
    public string DateHijri { get; set; }
    public DateTime? ExpirationDate { get; set; }
    public string ExpirationDateHijri { get; set; }
    public string EventPlace { get; set; }
    /// <summary>
    /// EventTime is text, not a DateTime, so nothing here checks its format.
    /// </summary>
    public string EventTime { get; set; }
    public double? PenaltiesSalary { get; set; }
    public bool? Approved { get; set; }
    public string DetailsFrom { get; set; }
    public string DetailsTo { get; set; }
    public AuditNavigation AuditNavigation { get; set; }

    public virtual Employee EmployeeCodeNavigation { get; set; }
}
