namespace DAL.HR.Entities.Attendance;

/// <summary>
/// One employee closed under a CloseAttendance header.
/// </summary>
public class CloseAttendanceDetail
{
    public int CloseAttendanceDetailCode { get; set; }
    public int CloseAttendanceCode { get; set; }
    public int EmployeeCode { get; set; }
    public DateTime? CreationDate { get; set; }

    public virtual CloseAttendance CloseAttendance { get; set; }
}
