/*
 * Record of one promotion or placement change for an employee. It holds a reason, a date, before
 * and after values for salary, guest, section, position, level, location, project and grade,
 * approval flags, and a collection of SalaryDetailOld snapshots. Old and New values are plain
 * properties, so setting one side never changes the other, and the navigations sit beside the raw
 * codes without this class keeping them in step.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities;

/// <summary>
/// A promotion or placement change of an employee (table Promotions): the Old* values are the
/// employee's before it, the New* values after it.
/// </summary>
public class Promotion
{
    public int PromotionCode { get; set; }
    public double Serial { get; set; }
    public int? EmployeeCode { get; set; }
    public int? SystemType { get; set; }
    public byte? PromotionReasonCode { get; set; }
    public DateTime? PromotionDate { get; set; }
    public string PromotionDateHijri { get; set; }
    public string Comment { get; set; }
    /// <summary>
    /// This is the first of four Old/New salary pairs, all nullable doubles. The others are the
    /// basic, Ex and basic currency pairs further down.
    /// </summary>
    public double? OldSalary { get; set; }
    public double? NewSalary { get; set; }
    /// <summary>
    /// A byte, the same type as Guest.GuestCode. OldLevel and NewLevel likewise match
    /// Level.LevelCode.
    /// </summary>
    public byte? OldGuest { get; set; }
    /// <summary>
    /// Strings, matching the string keys of Section and Position.
    /// </summary>
    public string OldSection { get; set; }
    public string OldPosition { get; set; }
    public byte? OldLevel { get; set; }
    public byte? NewGuest { get; set; }
    public string NewSection { get; set; }
    public string NewPosition { get; set; }
    public byte? NewLevel { get; set; }
    public bool? Closed { get; set; }
    public bool? IsEditable { get; set; }
    /// <summary>
    /// Bytes, the type of Location.LocationCode.
    /// </summary>
    public byte? OldLocation { get; set; }
    public byte? NewLocation { get; set; }
    public double? OldBasicSalary { get; set; }
    public double? NewBasicSalary { get; set; }
    public DateTime? PositingDate { get; set; }
    public string PositingDateHijri { get; set; }
    public double? IncreasesAmount { get; set; }
    // Named as the payroll SQL parameter @Fixedinsurance.
    public double? Fixedinsurance { get; set; }
    public double? OldExSalary { get; set; }
    public double? NewExSalary { get; set; }
    /// <summary>
    /// CurrencyCode and the currency amounts are separate from the plain salary amounts, and this
    /// class does no conversion between them.
    /// </summary>
    public byte? CurrencyCode { get; set; }
    public double? IncreasesCurrencyAmount { get; set; }
    public double? OldBasicCurrency { get; set; }
    public double? NewBasicCurrency { get; set; }
    public int? OldProjectCode { get; set; }
    public int? NewProjectCode { get; set; }
    /// <summary>
    /// An int, the type of EmployeeGrade.EmployeeGradeCode.
    /// </summary>
    public int? OldEmployeeGradeCode { get; set; }
    public int? NewEmployeeGradeCode { get; set; }
    public byte? ChangeTypeCode { get; set; }
    /// <summary>
    /// Each approval step pairs a nullable progress number with a nullable flag. SalaryApproved has
    /// no number.
    /// </summary>
    public int? LocationApprovedProgressNumber { get; set; }
    public bool? LocationApproved { get; set; }
    public int? DepartmentalProgressNumber { get; set; }
    public bool? DepartmentalApproved { get; set; }
    public bool? SalaryApproved { get; set; }
    public double? IndemnityAmount { get; set; }
    public double? VacationsAmount { get; set; }
    public Audit Audit { get; set; }

    /// <summary>
    /// Starts as an empty list, so a newly built promotion has no band snapshots and no null
    /// collection.
    /// </summary>
    public virtual ICollection<SalaryDetailOld> SalaryDetailOlds { get; set; } = new List<SalaryDetailOld>();
    public virtual Employee EmployeeCodeNavigation { get; set; }
    public virtual Location OldLocationCodeNavigation { get; set; }
    public virtual Location NewLocationCodeNavigation { get; set; }
    public virtual Section OldSectionCodeNavigation { get; set; }
    public virtual Section NewSectionCodeNavigation { get; set; }
    public virtual Position OldPositionCodeNavigation { get; set; }
    public virtual Position NewPositionCodeNavigation { get; set; }
    public virtual Level OldLevelCodeNavigation { get; set; }
    public virtual Level NewLevelCodeNavigation { get; set; }
    public virtual EmployeeGrade OldEmployeeGradeCodeNavigation { get; set; }
    public virtual EmployeeGrade NewEmployeeGradeCodeNavigation { get; set; }
}
