/*
 * Entity for one employee, covering personal and identity data, organisation placement, contract
 * and resignation dates, and pay settings and flags. It also navigates to lookups, one-to-one
 * extensions, salary lines and chat rooms. Every value-type scalar except EmployeeCode, FileNumber
 * and OutofattendanceMachine is nullable. Many dates come with a Hijri string twin stored in its
 * own column.
 */
using DAL.HR.Entities.Chat;
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities;

/// <summary>
/// Employee master row (table Employees). The scalar names are also the payroll Employees columns
/// that SyncEmployeeWithPayRoll binds by name.
/// </summary>
public class Employee
{
    /// <summary>
    /// SocialInsurance and the criminal investigation row reuse this key as their own primary key.
    /// The investigation's configuration also makes it a foreign key, so the employee row must be
    /// saved first.
    /// </summary>
    public int EmployeeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string ShortName { get; set; }
    public string ShortNameAr { get; set; }
    public bool? Sex { get; set; }
    public DateTime? BirthDate { get; set; }
    /// <summary>
    /// Hijri strings sit beside their DateTime twins as free text; nothing in this class keeps the
    /// two in step.
    /// </summary>
    public string BirthDateHijri { get; set; }
    public int? BirthCityCode { get; set; }
    public string BirthDestination { get; set; }
    public string BirthDestinationArabic { get; set; }
    /// <summary>
    /// Organisation codes mix types: LocationCode and LevelCode are bytes, while DivisionCode and
    /// DepartmentCode are strings like the Department and Division keys.
    /// </summary>
    public byte? LocationCode { get; set; }
    public string DivisionCode { get; set; }
    public string DepartmentCode { get; set; }
    public string SectionCode { get; set; }
    public string PositionCode { get; set; }
    public byte? LevelCode { get; set; }
    public string LokerNumber { get; set; }
    public byte? IDTypeCode { get; set; }
    public string IdIssueFrom { get; set; }
    public string IdIssueFromArabic { get; set; }
    public string IdNumber { get; set; }
    public string IDpolice_station { get; set; }
    public int? IdCityCode { get; set; }
    public DateTime? IdIssueDate { get; set; }
    public DateTime? IdExpireDate { get; set; }
    public string Blood { get; set; }
    /// <summary>
    /// A byte, so the stored count runs from 0 to 255, or is null when not set.
    /// </summary>
    public byte? Children_Number { get; set; }
    public byte? ContractCode { get; set; }
    public DateTime? HiringDate { get; set; }
    public string HiringDateHijri { get; set; }
    public DateTime? ContractDate { get; set; }
    public string ContractDateHijri { get; set; }
    public DateTime? ContractExpireDate { get; set; }
    public string ContractExpireDateHijri { get; set; }
    public DateTime? ProbationDate { get; set; }
    public string ProbationDateHijri { get; set; }
    public DateTime? ExperienceDate { get; set; }
    public string ExperienceDateHijri { get; set; }
    public DateTime? NextWageReviewDate { get; set; }
    public DateTime? LastWage { get; set; }
    public string LastWageHijri { get; set; }
    public DateTime? ChainDate { get; set; }
    public byte? InsuranceCode { get; set; }
    public string InsuranceNumber { get; set; }
    public byte? ReligionCode { get; set; }
    public byte? NationalityCode { get; set; }
    /// <summary>
    /// Money amounts such as TotalSalary, BasicSalary and OldSalary are doubles, so their sums
    /// carry binary rounding, unlike the decimal TimeSheet.WorkingDays.
    /// </summary>
    public double? TotalSalary { get; set; }
    public byte? MaritalCode { get; set; }
    public int? RestaurantCode { get; set; }
    public int? GeneralTypeCode { get; set; }
    public byte? CurrencyCode { get; set; }
    public double? TempValue { get; set; }
    /// <summary>
    /// The bool? flags from here on have three states; a test written as == true treats null the
    /// same as false.
    /// </summary>
    public bool? New { get; set; }
    public byte? ResignationCode { get; set; }
    public DateTime? ResignationDate { get; set; }
    public string ResignationDateHijri { get; set; }
    public bool? Hirable { get; set; }
    public string ResignationComment { get; set; }
    public byte? BankCode { get; set; }
    public string BankAccountNumber { get; set; }
    /// <summary>
    /// Active is a nullable byte rather than a bool, so it can carry more than two values.
    /// </summary>
    public byte? Active { get; set; }
    public byte? GuestCode { get; set; }
    public int? CityCode { get; set; }
    public string EngFullAddress { get; set; }
    public string ArabicFullAddress { get; set; }
    public string OldFullAddress { get; set; }
    public string Area { get; set; }
    public string Police_Station { get; set; }
    public string EngArea { get; set; }
    public string EngPolice_Station { get; set; }
    public bool? Minimum12 { get; set; }
    public double? FixedServeCharge { get; set; }
    public string MotherName { get; set; }
    public string Telephone { get; set; }
    public string Mobile { get; set; }
    public string EMail { get; set; }
    public double? CurrPercent { get; set; }
    public bool? Hidden { get; set; }
    public bool? Transfer { get; set; }
    public byte? VacationCalcCode { get; set; }
    public double? DayRate { get; set; }
    /// <summary>
    /// A string, the same type as Account.AccountCode.
    /// </summary>
    public string AccountCode { get; set; }
    public string CostCenter { get; set; }
    public double? AccountHours { get; set; }
    public double? OldSalary { get; set; }
    public string RoomNumber { get; set; }
    public DateTime? RetestMedical { get; set; }
    public bool? Liveinsurance { get; set; }
    public double? BasicSalary { get; set; }
    public double? ServiceFixedFactor { get; set; }
    /// <summary>
    /// StopPayment, StopPaymentThisMonthOnly and StopSalary are separate nullable flags; nothing
    /// here links them.
    /// </summary>
    public bool? StopPayment { get; set; }
    public bool? NotApplicableToHolidayAllowance { get; set; }
    public bool? TaskForce { get; set; }
    public double? ExSalary { get; set; }
    public bool? Security { get; set; }
    public bool? ColleagueBox { get; set; }
    public string StopSalaryReason { get; set; }
    public bool? NotApplicableToTransportationAllowance { get; set; }
    public bool? StopSalary { get; set; }
    public DateTime? ResignationPostingDate { get; set; }
    public string ResignationPostingDateHijri { get; set; }
    public int? PensionCode { get; set; }
    public byte? GrossUpCode { get; set; }
    public bool? StopPaymentThisMonthOnly { get; set; }
    public string SpecialID { get; set; }
    public int? TimeRuleCode { get; set; }
    public byte? EmployeeType { get; set; }
    public double? WorkHoures { get; set; }
    public double? SickOld { get; set; }
    public byte? TaxTypeCode { get; set; }
    public int? HRStatusCode { get; set; }
    public byte? PayStatusCode { get; set; }
    public bool? KeepHimActiveForOneMonth { get; set; }
    public DateTime? PostingRecordDate { get; set; }
    public bool? LastMyoffsetBoll { get; set; }
    /// <summary>
    /// Navigated through EmployeeGradeCodeNavigation; Promotion keeps its own old and new grade
    /// codes for the same lookup.
    /// </summary>
    public int? EmployeeGradeCode { get; set; }
    public int? ProjectCode { get; set; }
    /// <summary>
    /// Org4Code to Org9Code are strings with no navigation in this class.
    /// </summary>
    public string Org4Code { get; set; }
    public string Org5Code { get; set; }
    public string Org6Code { get; set; }
    public string Org7Code { get; set; }
    public string Org8Code { get; set; }
    public string Org9Code { get; set; }
    public int? WorkQuitTypeCode { get; set; }
    public string EmployeeGuide { get; set; }
    /// <summary>
    /// FileNumber and OutofattendanceMachine are non-nullable, so a new Employee starts with 0 and
    /// false unless they are set.
    /// </summary>
    public int FileNumber { get; set; }
    public bool OutofattendanceMachine { get; set; }
    public Audit Audit { get; set; }

    /// <summary>
    /// One-to-one extensions: SocialInsurance is keyed by EmployeeCode, and EmployeesExtend by its
    /// own EmployeeExtendCode.
    /// </summary>
    public virtual EmployeesExtend EmployeesExtend { get; set; }
    public virtual SocialInsurance SocialInsurance { get; set; }
    /// <summary>
    /// Collections start as empty lists, so a new employee can have salary lines or chat rooms
    /// added without a null check.
    /// </summary>
    public virtual ICollection<SalaryDetail> SalaryDetails { get; set; } = new List<SalaryDetail>();
    public virtual Department DepartmentCodeNavigation { get; set; }
    public virtual Division DivisionCodeNavigation { get; set; }
    public virtual Section SectionCodeNavigation { get; set; }
    public virtual Position PositionCodeNavigation { get; set; }
    public virtual Location LocationCodeNavigation { get; set; }
    public virtual Level LevelCodeNavigation { get; set; }
    public virtual Nationality NationalityCodeNavigation { get; set; }
    public virtual MaritalStatus MaritalStatusCodeNavigation { get; set; }
    public virtual Currency CurrencyCodeNavigation { get; set; }
    public virtual EmployeeGrade EmployeeGradeCodeNavigation { get; set; }
    /// <summary>
    /// Rooms are split by the side the employee takes, so finding all of an employee's rooms means
    /// reading both ChatRoomPartner1s and ChatRoomPartner2s.
    /// </summary>
    public virtual ICollection<ChatRoom> ChatRoomPartner1s { get; set; } = new List<ChatRoom>();
    public virtual ICollection<ChatRoom> ChatRoomPartner2s { get; set; } = new List<ChatRoom>();
    /// <summary>
    /// Messages whose Sender is this employee.
    /// </summary>
    public virtual ICollection<ChatRoomMessage> ChatRoomMessageSenders { get; set; } = new List<ChatRoomMessage>();
}
