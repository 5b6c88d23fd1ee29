-- Stands in for the payroll database: the tables and columns that SyncWithPayRoll.HR writes and the BLL serial and basis reads use.
CREATE TABLE IF NOT EXISTS Employees (
  EmployeeCode int PRIMARY KEY, Name nvarchar(250), Arabic_Name nvarchar(250), Sex bit, BirthDate datetime,
  BirthDateHijri nvarchar(10), BirthCityCode int, BirthDestination nvarchar(250), BirthDestinationArabic nvarchar(250), LocationCode tinyint, DivisionCode nvarchar(20),
  DepartmentCode nvarchar(20), SectionCode nvarchar(20), PositionCode nvarchar(20), LevelCode tinyint, LokerNumber nvarchar(50), IDTypeCode tinyint,
  IdIssueFrom nvarchar(250), IdIssueFromArabic nvarchar(250), IdNumber nvarchar(50), IDpolice_station nvarchar(250), IdCityCode int, IdIssueDate datetime,
  IdExpireDate datetime, Blood nvarchar(10), Children_Number tinyint, ContractCode tinyint, HiringDate datetime, HiringDateHijri nvarchar(10),
  ContractDate datetime, ContractDateHijri nvarchar(10), ContractExpireDate datetime, ContractExpireDateHijri nvarchar(10), ProbationDate datetime, ProbationDateHijri nvarchar(10),
  ExperienceDate datetime, ExperienceDateHijri nvarchar(10), NextWageReviewDate datetime, LastWage datetime, LastWageHijri nvarchar(10), ChainDate datetime,
  InsuranceCode tinyint, InsuranceNumber nvarchar(50), ReligionCode tinyint, NationalityCode tinyint, TotalSalary float,
  MaritalCode tinyint, RestaurantCode int, GeneralTypeCode int, CurrencyCode tinyint, TempValue float, New bit,
  ResignationCode tinyint, ResignationDate datetime, ResignationDateHijri nvarchar(10), Hirable bit, ResignationComment nvarchar(500), BankCode tinyint,
  BankAccountNumber nvarchar(50), Active tinyint, GuestCode tinyint, CityCode int, EngFullAddress nvarchar(500),
  ArabicFullAddress nvarchar(500), OldFullAddress nvarchar(500), Area nvarchar(250), Police_Station nvarchar(250), EngArea nvarchar(250), EngPolice_Station nvarchar(250),
  Minimum12 bit, FixedServeCharge float, MotherName nvarchar(250), Telephone nvarchar(50), Mobile nvarchar(50), EMail nvarchar(250),
  CurrPercent float, Hidden bit, Transfer bit, VacationCalcCode tinyint, DayRate float, AccountCode nvarchar(50),
  CostCenter nvarchar(50), AccountHours float, OldSalary float, RoomNumber nvarchar(50), RetestMedical datetime, Liveinsurance bit,
  BasicSalary float, ServiceFixedFactor float, StopPayment bit,
  NotApplicableToHolidayAllowance bit, TaskForce bit, ExSalary float, Security bit, ColleagueBox bit, StopSalaryReason nvarchar(500),
  NotApplicableToTransportationAllowance bit, StopSalary bit, ResignationPostingDate datetime, ResignationPostingDateHijri nvarchar(10), PensionCode int,
  GrossUpCode tinyint, StopPaymentThisMonthOnly bit, SpecialID nvarchar(50), TimeRuleCode int, EmployeeType tinyint, WorkHoures float,
  SickOld float, TaxTypeCode tinyint, HRStatusCode int, PayStatusCode tinyint, KeepHimActiveForOneMonth bit, PostingRecordDate datetime,
  LastMyoffsetBoll bit, EmployeeGradeCode int, ProjectCode int, Org4Code nvarchar(20), Org5Code nvarchar(20), Org6Code nvarchar(20),
  Org7Code nvarchar(20), Org8Code nvarchar(20), Org9Code nvarchar(20), WorkQuitTypeCode int, MDT datetime);

CREATE TABLE IF NOT EXISTS SocialInsurance (
  EmployeeCode int PRIMARY KEY, BasicEmployeeShare float, BasicCompanyShare float, VariableEmployeeShare float, VariableCompanyShare float,
  MaxBasic float, MaxVariable float, InsuranceDate datetime, InsuranceDateHijri nvarchar(10), Pension float, Saving float, Medical float,
  CPension float, CSaving float, CMedical float, CUEFund float, CWMComp float, CAccident float, CUEContr float,
  MedicalBasicEmployeeAmount float, MedicalBasicCompanyAmount float, MedicalVariableEmployeeAmount float, MedicalVariableCompanyAmount float,
  SocialInsuranceComment nvarchar(500), MaxBasicAcc float, MaxVariableAcc float, SocialInsuranceLastChangeDate datetime,
  InsuranceSeparationDate datetime, InsuranceSeparationDateHijri nvarchar(10), InsurerCode int, HireFormNumber nvarchar(50),
  HireFormDate datetime, HireFormDateHijri nvarchar(10), TerminatedFormNumber nvarchar(50), TerminatedFormDate datetime, TerminatedFormDateHijri nvarchar(10),
  SupportEmployee float, SupportCompany float, PensionEmployee float, PensionCompany float, RiskEmployee float, RiskCompany float);

CREATE TABLE IF NOT EXISTS Salary_Details (
  SerialAuto INTEGER PRIMARY KEY AUTOINCREMENT, EmployeeCode int NOT NULL, BandCode int NOT NULL, Amount float, ArabicAmount nvarchar(500),
  EnglishAmount nvarchar(500), CurrencyCode tinyint, CurrencyAmount float, RecordAddDate datetime, RecordChangeDate datetime);

CREATE TABLE IF NOT EXISTS Salary_DetailsOld (
  SerialAuto INTEGER PRIMARY KEY AUTOINCREMENT, EmployeeCode int, BandCode int, Amount float, LinkSerial float, NewAmount float,
  CurrencyCode tinyint, CurrencyAmount float, NewCurrencyAmount float, EnglishAmount nvarchar(500), ArabicAmount nvarchar(500),
  EnglishNewAmount nvarchar(500), ArabicNewAmount nvarchar(500), MDT datetime);

CREATE TABLE IF NOT EXISTS Promotions (
  Serial float PRIMARY KEY, EmployeeCode int, PromotionReasonCode tinyint, PromotionDate datetime, PromotionDateHijri nvarchar(10), Comment nvarchar(500),
  OldSalary float, NewSalary float, OldGuest tinyint, OldSection nvarchar(20), OldPosition nvarchar(20), OldLevel tinyint,
  NewGuest tinyint, NewSection nvarchar(20), NewPosition nvarchar(20), NewLevel tinyint,
  Closed bit, OldLocation tinyint, NewLocation tinyint, OldBasicSalary float, NewBasicSalary float, PositingDate datetime, PositingDateHijri nvarchar(10),
  IncreasesAmount float, FixedInsurance float, OldExSalary float, NewExSalary float, CurrencyCode tinyint, IncreasesCurrencyAmount float, OldBasicCurrency float,
  NewBasicCurrency float, SystemType int, OldProjectCode int, NewProjectCode int, OldEmployeeGradeCode int, NewEmployeeGradeCode int, ChangeTypeCode tinyint,
  LocationApprovedProgressNumber int, LocationApproved bit, DepartmentalProgressNumber int, DepartmentalApproved bit, SalaryApproved bit,
  IndemnityAmount float, VacationsAmount float, MDT datetime, RecordAddBy nvarchar(250), RecordAddDate datetime, RecordLastChangeBy nvarchar(250), RecordChangeDate datetime);

CREATE TABLE IF NOT EXISTS ContractsRenewal (Serial int);

CREATE TABLE IF NOT EXISTS Basis (
  BandCode int PRIMARY KEY, Name nvarchar(40), Arabic_Name nvarchar(40), Taxable bit,
  offset bit, ServReturn bit, Insurable nvarchar(1), DayRate tinyint,
  TaxFree float, TaxFreePer float, Basic bit, Free12 bit,
  Daily bit, Mandatory bit, Mandatory_E bit, Hide bit,
  AccountCode nvarchar(50), CostCenter nvarchar(50), OutofTotal bit, CollectIn bit,
  CollectInEx bit, Used bit, HideInRegister bit, CollectInWithReg bit,
  SortWithReg int, TaxSheetCode int, MonthlyAudit bit, OutOfJv bit,
  BelongTaxs bit, PaySlipBox tinyint, Factor float, DeductInNoneWorkDaye bit,
  DayRateNumber float, DayRate1 int, DayRate2 int, DayRate3 int, DayRate4 int, DayRate5 int, DayRate6 int, DayRate7 int, DayRate8 int,
  DayRate9 int, DayRate10 int, DayRate11 int, DayRate12 int, DayRate13 int, DayRate14 int, DayRate15 int, SPayrollSheet bit,
  DeductInSameBandinAbsentDays bit, BelongToAbsentDays bit, MainSalaresTypeCode tinyint, SCSpecialFactor float,
  RegisterSheet1Code int, OutofTotalInSalariesRegister bit, SCExtras bit, RegisterGross bit,
  OutofGrossUp bit, BonusSystemOnly bit, DayFromBand int, DeductInOtherBandinAbsentDays int,
  GrossUpasSpecialBand bit, OutofStandardNet bit, FixedTransactionPoll bit, ShowinBankletter bit,
  Closed bit, SeparateTaxableIfCalculatedByDays bit, SeparateResultToAnotherBand bit, AnotherBandCode int,
  SCSpecialPayCode int, AlarmIfAmountMoreThan float,
  Group1 bit, Group2 bit, Group3 bit, Group4 bit, Group5 bit, Group6 bit, Group7 bit, Group8 bit,
  Group9 bit, Group10 bit, Group11 bit, Group12 bit, Group13 bit, Group14 bit, Group15 bit,
  NoneWowkDaysBandCode int, SName nvarchar(10), SArabicName nvarchar(10), Package bit,
  DayRateFactor1 float, DayRateFactor2 float, DayRateFactor3 float, DayRateFactor4 float, DayRateFactor5 float,
  DayRateFactor6 float, DayRateFactor7 float, DayRateFactor8 float, DayRateFactor9 float, DayRateFactor10 float,
  DayRateFactor11 float, DayRateFactor12 float, DayRateFactor13 float, DayRateFactor14 float, DayRateFactor15 float,
  ShowEmployeeCodeAtJV bit, TempValue float, EffectInFixedTransactionPoll bit,
  WDName nvarchar(250), DeductInSameBandinUnpaidDays bit, DeductInSameBandinSickDays bit, DeductInSameBandinPenaltyDays bit,
  DeductInSameBandinOtherDays bit, SameBandAbsent int, SameBandUnpaid int, SameBandSick int,
  SameBandPenalty int, SameBandOthers int, NameInJv nvarchar(250),
  TemporaryAllowance bit, BeforeHireDaysPayCode int, VirtualAmount bit,
  CentralCode int, NotApplicableToBeforeHireDays bit, ShowEmployeeAccoutAsT4 bit, JvAllocation bit,
  BelongToUpServiceChargeSalary bit, DeductInSameBandInVacation4Days bit, SameBandVacation4 int, DeductInSameBandInVacationWithSettlement bit,
  SameBandVacationWithSettlement int, DayRateBasedOn30 bit, ComprehensiveHealthInsurance bit, InsuranceBasicSalary bit,
  DeductInNoneWorkVacationDays bit, DayRateExceptInsurance bit, SubBand bit, SameBandSickAsFullDay int,
  DeductInSameBandinSickDaysAsFullDay bit, Tax2020Code int, TaxFixedPercent float, JvCreateSaveVacationAccrualDataTakenDaysFromSalaries bit,
  AutomaticDuplicateOvertime bit, AutomaticDuplicateOvertimeBandCode int, Tax2023Code int, RepeatInCalculateBandCode int,
  SeparateResultToAnotherPaycodeAccordToSC bit, SystemEffect bit, MandatoryCalculateType tinyint, MaximumCalculatedAmount float,
  SystemPayCode tinyint, SystemTypeCode tinyint, InsideBasePayCodeOfRepeatCalculate bit, RepeatInCalculate bit,
  InsideMinimumIncome bit, NotApplicableToChange bit, TerminalAwardApplicable bit, ShowInConsolidatedScreen bit,
  OutOfFixedTransaction bit, TaxTotal2023Code nvarchar(20), BankFileTypeCode tinyint, MDT datetime);

CREATE TABLE IF NOT EXISTS Keeping (
  Serial float PRIMARY KEY, EmployeeCode int, FromDate datetime, KeepingValue float, KeepingDeception nvarchar(500), Retrieve bit, RetrieveDate datetime,
  KeepingCode int, KeepingCount int, KeepingDescriptionNumber nvarchar(50), MDT datetime);

CREATE TABLE IF NOT EXISTS WorkCube (
  EmployeeCode int PRIMARY KEY, CubeIssueDate datetime, CubeIssuePlace nvarchar(250),
  CubeSavedDate datetime, CubeIssueNumber nvarchar(50), CubeIssueDateHijri nvarchar(10), CubeSavedDateHijri nvarchar(10), MDT datetime);

CREATE TABLE IF NOT EXISTS TimeSheet (
  EmployeeCode int NOT NULL, Period tinyint NOT NULL, PYear smallint NOT NULL, Serial int, SectionCode nvarchar(20), MDT datetime,
  [01] nvarchar(3), [02] nvarchar(3), [03] nvarchar(3), [04] nvarchar(3), [05] nvarchar(3), [06] nvarchar(3), [07] nvarchar(3), [08] nvarchar(3),
  [09] nvarchar(3), [10] nvarchar(3), [11] nvarchar(3), [12] nvarchar(3), [13] nvarchar(3), [14] nvarchar(3), [15] nvarchar(3), [16] nvarchar(3),
  [17] nvarchar(3), [18] nvarchar(3), [19] nvarchar(3), [20] nvarchar(3), [21] nvarchar(3), [22] nvarchar(3), [23] nvarchar(3), [24] nvarchar(3),
  [25] nvarchar(3), [26] nvarchar(3), [27] nvarchar(3), [28] nvarchar(3), [29] nvarchar(3), [30] nvarchar(3), [31] nvarchar(3));

CREATE TABLE IF NOT EXISTS HealthCard (
  EmployeeCode int PRIMARY KEY, CardNumber nvarchar(50), IssueDate datetime, ExpireDate datetime, IssuePlace nvarchar(250), IssueDateHijri nvarchar(10), ExpireDateHijri nvarchar(10),
  EndTrainingDate datetime, EndTrainingDateHijri nvarchar(10), InvoiceNumber nvarchar(50), InvoiceDate datetime, InvoiceDateHijri nvarchar(10), MDT datetime);

CREATE TABLE IF NOT EXISTS EmployeeHealthIDCard (
  EmployeeCode int PRIMARY KEY, CardNumber nvarchar(50), IssuePlace nvarchar(250), IssueDate datetime,
  IssueDateHijri nvarchar(10), ExpireDate datetime, ExpireDateHijri nvarchar(10), HealthIDTypeCode int, MDT datetime);

CREATE TABLE IF NOT EXISTS LeaveTransaction (
  Serial float PRIMARY KEY, EmployeeCode int, VacationCode tinyint, FromDate datetime, ToDate datetime, FromDateHijri nvarchar(10), ToDateHijri nvarchar(10), Comment nvarchar(500),
  DaysCount float, VacationRequestSerial float, MainType tinyint, [Return] bit, RequiredReturnNotification bit, FCClosed bit,
  VacationStatusCode tinyint, ADaysCount float, PenaltySerial float, AddBy nvarchar(250), AddDate datetime, LastChangeBy nvarchar(250), ChangeDate datetime);

CREATE TABLE IF NOT EXISTS EmployeeResignationReasons (
  EmployeeCode int NOT NULL, ResignationCode tinyint NOT NULL, RecordAddBy nvarchar(250), RecordAddDate datetime, PRIMARY KEY (EmployeeCode, ResignationCode));

CREATE TABLE IF NOT EXISTS Penalties (
  Serial float PRIMARY KEY, EmployeeCode int, PenaltyCode smallint, Once bit, Date datetime, Amount float, Period tinyint, PYear smallint, EventDescription nvarchar(500),
  Abate bit, MainType tinyint, OriginalPYear smallint, OriginalPeriod tinyint, LinkSerial float, Closed bit, AmountValue float, AccApproved bit, DateHijri nvarchar(10), ExpirationDate datetime,
  ExpirationDateHijri nvarchar(10), EventPlace nvarchar(250), EventTime nvarchar(50), PenaltiesSalary float, Approved bit, DetailsFrom nvarchar(250), DetailsTo nvarchar(250),
  AddBy nvarchar(250), AddDate datetime, LastChangeBy nvarchar(250), ChangeDate datetime);

CREATE TABLE IF NOT EXISTS MilitaryData (
  EmployeeCode int PRIMARY KEY, MilitaryCode tinyint, CityCode int, MilitaryDate datetime, MilitaryExpireDate datetime,
  District nvarchar(250), CertificationNumber nvarchar(50), IssueDateHijri nvarchar(10), ExpireDateHijri nvarchar(10),
  MilitaryDateHijri nvarchar(10), MilitaryExpireDateHijri nvarchar(10), MilitaryInformation nvarchar(500),
  MilitaryNotes nvarchar(500), StandbyExpireDate datetime, StandbyExpireDateHijri nvarchar(10), MDT datetime);
