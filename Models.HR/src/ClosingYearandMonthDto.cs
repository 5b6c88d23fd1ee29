namespace Models.HR;

/// <summary>
/// A closing year and month.
/// </summary>
public class ClosingYearandMonthDto
{
    public int Year { get; set; }
    public int Month { get; set; }
}
