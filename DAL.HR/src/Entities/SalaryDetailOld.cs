/*
 * Band line snapshot with the same columns as SalaryDetail. Here, each amount and its Arabic and
 * English text also has a New counterpart, and EmployeeCode and BandCode are nullable.
 */
namespace DAL.HR.Entities;

/// <summary>
/// Snapshot of a salary band line taken by a promotion (table Salary_DetailsOld), linked by
/// PromotionCode and LinkSerial (the promotion's Serial).
/// </summary>
public class SalaryDetailOld
{
    public int SerialAuto { get; set; }
    public int? PromotionCode { get; set; }
    public int? EmployeeCode { get; set; }
    public int? BandCode { get; set; }
    public double? Amount { get; set; }
    /// <summary>
    /// Amount and NewAmount, like CurrencyAmount and NewCurrencyAmount, sit side by side in one
    /// row, so a single snapshot shows both values for a band.
    /// </summary>
    public double? NewAmount { get; set; }
    public byte? CurrencyCode { get; set; }
    public double? CurrencyAmount { get; set; }
    public double? NewCurrencyAmount { get; set; }
    /// <summary>
    /// LinkSerial is a non-nullable double, so an unset value reads as 0, not null.
    /// </summary>
    public double LinkSerial { get; set; }
    public string ArabicAmount { get; set; }
    public string EnglishAmount { get; set; }
    public string ArabicNewAmount { get; set; }
    public string EnglishNewAmount { get; set; }
    public int? BranchCode { get; set; }
    public short? YearNo { get; set; }
    public byte? PeriodNo { get; set; }
    public double? TotalAmount { get; set; }
    public string Remarks { get; set; }
    public byte? ProcessSource { get; set; }
    public byte? ProcessType { get; set; }
    public int? ParentBand { get; set; }
    public bool? CalcOnSalary { get; set; }
    public bool? UsedInMonth { get; set; }
    public bool? UsedInSalaryTemplate { get; set; }
    public bool? Recurring { get; set; }

    public virtual Basis BandCodeNavigation { get; set; }
}
