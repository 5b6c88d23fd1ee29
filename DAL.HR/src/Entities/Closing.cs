namespace DAL.HR.Entities;

/// <summary>
/// One closed payroll period: a row per closed (Pyear, Period); a year is closed once Period 12
/// exists.
/// </summary>
public class Closing
{
    public short Pyear { get; set; }
    public byte Period { get; set; }
    public DateTime? CloseDate { get; set; }
}
