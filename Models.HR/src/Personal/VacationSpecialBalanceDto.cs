namespace Models.HR.Personal;

/// <summary>
/// The days an employee took of one vacation type.
/// </summary>
public class VacationSpecialBalanceDto
{
    public byte? VacationCode { get; set; }
    public double? DaysCount { get; set; }
}
