namespace Models.HR.Personal;

/// <summary>
/// A salary line of a promotion: the amount before and after.
/// </summary>
public class SalaryDetailOldSaveDto
{
    public int? EmployeeCode { get; set; }
    public int? BandCode { get; set; }
    public string BandName { get; set; }
    public double? Amount { get; set; }
    public double? NewAmount { get; set; }
    public byte? CurrencyCode { get; set; }
    public double? CurrencyAmount { get; set; }
    public double? NewCurrencyAmount { get; set; }
}
