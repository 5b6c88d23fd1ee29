/*
 * A flat row with no behaviour. It holds the period bounds, hiring and resignation dates, the
 * employee's section, bilingual employee and position names, thirty-one string columns C01 to C31,
 * and nullable totals and codes. Every member is a public auto-property with a setter.
 */
namespace DAL.HR.Model.Attendance;

/// <summary>
/// One employee's row of the attendance sheet as read by AttendanceSheetRepo.GetTimeSheets;
/// TimeEmployeeCode is null when the employee has no sheet for the period yet.
/// </summary>
public class TimeSheetModel
{
    /// <summary>
    /// BeginDate and EndDate are not nullable, so a row always has a period. If either is never
    /// set, it defaults to DateTime.MinValue.
    /// </summary>
    public DateTime EndDate { get; set; }
    public DateTime BeginDate { get; set; }
    /// <summary>
    /// HiringDate and ResignationDate are nullable, unlike the period bounds. Code that compares
    /// them with BeginDate or EndDate must handle null first.
    /// </summary>
    public DateTime? HiringDate { get; set; }
    public DateTime? ResignationDate { get; set; }
    public string SectionCode { get; set; }
    public int EmployeeCode { get; set; }
    public string EmployeeName { get; set; }
    public string PositionName { get; set; }
    public string EmployeeNameAR { get; set; }
    public string PositionNameAR { get; set; }
    /// <summary>
    /// C01 through C31 are plain strings with no length or format rule here, so null and empty are
    /// both possible.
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
    /// <summary>
    /// TotalDays, DefaultShiftCode and TimeScheduleTypeCode are nullable like TimeEmployeeCode.
    /// Read them with a null check rather than assuming zero.
    /// </summary>
    public int? TotalDays { get; set; }
    public int? DefaultShiftCode { get; set; }
    public int? TimeEmployeeCode { get; set; }
    public int? TimeScheduleTypeCode { get; set; }
}
