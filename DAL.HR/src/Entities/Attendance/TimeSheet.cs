/*
 * Entity for one attendance sheet row of an employee. It holds the day codes C01 to C31, thirteen
 * nullable bytes VT1 to VT13, day counts, the section, and approval flags from the department and
 * HR. No key or column attributes are declared, so those come from its entity configuration.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities.Attendance;

/// <summary>
/// An employee's attendance sheet for one period: one day code per day (C01..C31, columns
/// "01".."31").
/// </summary>
public class TimeSheet
{
    /// <summary>
    /// Together these three tell whose sheet it is and for which period of which year.
    /// </summary>
    public int EmployeeCode { get; set; }
    public byte Period { get; set; }
    public short PYear { get; set; }
    public DateTime? FirstDay { get; set; }
    public DateTime? LastDay { get; set; }
    public int? TotalDays { get; set; }
    public byte? VT1 { get; set; }
    public byte? VT2 { get; set; }
    public byte? VT3 { get; set; }
    public byte? VT4 { get; set; }
    public byte? VT5 { get; set; }
    public byte? VT6 { get; set; }
    public byte? VT7 { get; set; }
    public byte? VT8 { get; set; }
    public byte? VT9 { get; set; }
    public byte? VT10 { get; set; }
    public byte? VT11 { get; set; }
    public byte? VT12 { get; set; }
    public byte? VT13 { get; set; }
    public byte? LineType { get; set; }
    /// <summary>
    /// Each C column holds one day's code as text; null means no code was stored for that day.
    /// </summary>
    public string C01 { get; set; }
    public string C02 { get; set; }
    public string C03 { get; set; }
    public string C04 { get; set; }
    public string C05 { get; set; }
    public string C06 { get; set; }
    public string C07 { get; set; }
    public string C08 { get; set; }
    public string C09 { get; set; }
    public string C10 { get; set; }
    public string C11 { get; set; }
    public string C12 { get; set; }
    public string C13 { get; set; }
    public string C14 { get; set; }
    public string C15 { get; set; }
    public string C16 { get; set; }
    public string C17 { get; set; }
    public string C18 { get; set; }
    public string C19 { get; set; }
    public string C20 { get; set; }
    public string C21 { get; set; }
    public string C22 { get; set; }
    public string C23 { get; set; }
    public string C24 { get; set; }
    public string C25 { get; set; }
    public string C26 { get; set; }
    public string C27 { get; set; }
    public string C28 { get; set; }
    public string C29 { get; set; }
    public string C30 { get; set; }
    public string C31 { get; set; }
    public int? Serial { get; set; }
    public byte? Type { get; set; }
    public string SectionCode { get; set; }
    /// <summary>
    /// Both approval flags have three states (true, false and null), so a test written as == true
    /// counts null as not approved.
    /// </summary>
    public bool? HRApproval { get; set; }
    /// <summary>
    /// WorkingDays is a decimal, so it can hold fractional days, while TotalDays is a whole number.
    /// </summary>
    public decimal? WorkingDays { get; set; }
    public bool? DepApproval { get; set; }
    public DateTime? MDT { get; set; }
    public Audit Audit { get; set; }
}
