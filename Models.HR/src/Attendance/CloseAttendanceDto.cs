/*
 * Mirrors the CloseAttendance columns one to one and nests the detail rows that belong to the
 * closing.
 */
namespace Models.HR.Attendance;

/// <summary>
/// Closing of one attendance period of one section.
/// </summary>
public class CloseAttendanceDto
{
    public int CloseAttendanceCode { get; set; }
    public byte Period { get; set; }
    public short PYear { get; set; }
    public string SectionCode { get; set; }
    public int CreatedBy { get; set; }
    public DateTime CreationDate { get; set; }
    public int? ModifiedBy { get; set; }
    public DateTime? ModificationDate { get; set; }
    /// <summary>
    /// Holds the CloseAttendanceDetail rows whose CloseAttendanceCode equals this closing's code.
    /// </summary>
    public List<CloseAttendanceDetailDto> CloseAttendanceDetail { get; set; }
}
