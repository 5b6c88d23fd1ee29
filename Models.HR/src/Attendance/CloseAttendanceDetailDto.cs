/*
 * Mirrors a CloseAttendanceDetail row, which is linked to its closing by CloseAttendanceCode.
 */
namespace Models.HR.Attendance;

public class CloseAttendanceDetailDto
{
    public int CloseAttendanceDetailCode { get; set; }
    public int CloseAttendanceCode { get; set; }
    public int EmployeeCode { get; set; }
    public DateTime? CreationDate { get; set; }
}
