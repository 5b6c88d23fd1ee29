namespace Models.HR.Attendance;

/// <summary>
/// How many days before and after today a user may change attendance.
/// </summary>
public class UserModifyAttendanceDto
{
    public int UserModifyAttendanceCode { get; set; }
    public int SecurityUserCode { get; set; }
    public int? PeriodAllowedModifiedBeforeTodayDate { get; set; }
    public int? PeriodAllowedModifiedAfterTodayDate { get; set; }
    public int CreatedBy { get; set; }
    public DateTime CreationDate { get; set; }
    public int? ModifiedBy { get; set; }
    public DateTime? ModificationDate { get; set; }
}
