namespace DAL.HR.Entities.Attendance;

/// <summary>
/// How many days before and after today a user may edit attendance.
/// </summary>
public class UserModifyAttendance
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
