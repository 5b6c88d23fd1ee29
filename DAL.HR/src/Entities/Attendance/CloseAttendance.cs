namespace DAL.HR.Entities.Attendance;

/// <summary>
/// Closes one attendance period of one section; the closed employees are its details.
/// </summary>
public class CloseAttendance
{
    public int CloseAttendanceCode { get; set; }
    public byte Period { get; set; }
    public short PYear { get; set; }
    public string SectionCode { get; set; }
    public int CreatedBy { get; set; }
    public DateTime CreationDate { get; set; }
    public int? ModifiedBy { get; set; }
    public DateTime? ModificationDate { get; set; }

    public virtual ICollection<CloseAttendanceDetail> CloseAttendanceDetail { get; set; } = new List<CloseAttendanceDetail>();
}
