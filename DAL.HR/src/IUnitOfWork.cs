/*
 * Gathers the HR data-access repositories behind one disposable object. Each repository is exposed
 * as a get-only property, alongside a Commit method and a LogData property. IGenericRepository's
 * Add, Edit and Remove return void and declare no save step, and Commit is the only save-like
 * member here. The properties fall into groups by interface: generic repositories with or without
 * audit, read-only ones, and specialised ones for employees, penalties, promotions, chat rooms,
 * attendance sheets, common HR queries and config values.
 */
using DAL.HR.Entities;
using DAL.HR.IRepositories;
using DAL.HR.IRepositories.Attendance;
using DAL.HR.IRepositories.Chat;
using DAL.HR.IRepositories.Personal;
using DAL.HR.Repositories;
using SharedKernel.Global.Entities;

namespace DAL.HR
{
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// One LogData value is held per unit-of-work instance, and it is read and written through
        /// this property.
        /// </summary>
        public LogData LogData { get; set; }

        /// <summary>
        /// Returns an int; it is the only member of the interface that is not a property.
        /// </summary>
        int Commit();

        IGenericAuditRepository<Basis, int> BasisRepository { get; }
        /// <summary>
        /// This repository is typed on byte, so GetById(byte) and Edit(byte, ...) can only address
        /// insurance type ids from 0 to 255.
        /// </summary>
        IGenericRepository<InsuranceType, byte> InsuranceTypeRepository { get; }
        IGenericAuditRepository<BankAccountType, int> BankAccountTypeRepository { get; }
        IGenericAuditRepository<BonusType, int> BonusTypeRepository { get; }
        IGenericAuditRepository<BonusGift, int> BonusGiftRepository { get; }
        IGenericAuditRepository<InstallmentType, int> InstallmentTypeRepository { get; }
        IGenericAuditRepository<MaritalStatus, byte> MaritalStatusRepository { get; }
        IGenericAuditRepository<PayrollGroup, int> PayrollGroupRepository { get; }

        IGenericAuditRepository<Currency, byte> CurrencyRepository { get; }
        IGenericAuditRepository<Pension, int> PensionRepository { get; }
        IGenericAuditRepository<TaxSheet, int> TaxSheetRepository { get; }
        IGenericAuditRepository<Bank, byte> BankRepository { get; }
        IGenericAuditRepository<BankFileDesign, int> BankFileDesignRepository { get; }
        IGenericAuditRepository<Account, string> AccountRepository { get; }
        IGenericAuditRepository<CalculateType, int> CalculateTypeRepository { get; }
        IGenericAuditRepository<SpecialRegister, byte> SpecialRegisterRepository { get; }
        IGenericAuditRepository<SystemPayment, byte> SystemPaymentRepository { get; }
        IGenericAuditRepository<TaxSheetBand, byte> TaxSheetBandRepository { get; }
        IGenericAuditRepository<TaxTotal2023, string> TaxTotal2023Repository { get; }
        /// <summary>
        /// SocialInsuranceJob uses string ids, so GetById and GetByIds take strings rather than
        /// numbers.
        /// </summary>
        IGenericRepository<SocialInsuranceJob, string> SocialInsuranceJobRepository { get; }

        IGenericAuditRepository<EmployeeGrade, int> EmployeeGradeRepository { get; }

        IGenericAuditRepository<Religion, byte> ReligionRepository { get; }
        IGenericAuditRepository<HolidaysMap, long> HolidaysMapRepository { get; }
        IGenericAuditRepository<Guest, byte> GuestRepository { get; }

        IGenericAuditRepository<PenaltyCategories, int> PenaltyCategoriesRepository { get; }
        IGenericAuditRepository<PenaltiesList, short> PenaltiesListRepository { get; }

        IGenericAuditRepository<BusDirections, int> BusDirectionsRepository { get; }
        IGenericAuditRepository<Cities, int> CitiesRepository { get; }
        IGenericAuditRepository<GroupBusDirection, int> GroupBusDirectionRepository { get; }
        /// <summary>
        /// This is a plain IGenericRepository with int ids, so it offers Add, Edit, AddRange,
        /// Remove, RemoveRange and the serial-number helpers directly.
        /// </summary>
        IGenericRepository<CityAllowanceLevel, int> CityAllowanceLevelRepository { get; }

        /// <summary>
        /// The property name and the entity differ: ContractGroupRepository works on
        /// SubContractGroups.
        /// </summary>
        IGenericAuditRepository<SubContractGroups, int> ContractGroupRepository { get; }
        IGenericAuditRepository<Contract, byte> ContractRepository { get; }

        IGenericAuditRepository<HealthIDType, int> HealthIDTypeRepository { get; }

        IGenericAuditRepository<Insurer, int> InsurerRepository { get; }
        IGenericAuditRepository<HealthInsuranceTypes, int> HealthInsuranceTypesRepository { get; }
        IGenericAuditRepository<DocumentsTypes, int> DocumentsTypesRepository { get; }
        /// <summary>
        /// Health insurance family rows use the plain generic repository, not the audit variant
        /// used by the neighbouring insurance types.
        /// </summary>
        IGenericRepository<HealthInsuranceFamily, int> HealthInsuranceFamilyRepository { get; }

        IGenericAuditRepository<InvestigationRelatedTypes, int> InvestigationRelatedTypesRepository { get; }

        IGenericAuditRepository<PromotionReason, byte> PromotionReasonRepository { get; }
        IGenericAuditRepository<Restaurant, int> RestaurantRepository { get; }

        IGenericAuditRepository<Military, byte> MilitaryRepository { get; }
        IGenericAuditRepository<Nationality, byte> NationalityRepository { get; }

        IGenericAuditRepository<MedicalType, int> MedicalTypeRepository { get; }

        IGenericAuditRepository<WorkQuitTypes, int> WorkQuitTypesRepository { get; }
        IGenericAuditRepository<RelativeTypes, int> RelativeTypesRepository { get; }

        IGenericAuditRepository<VacationType, byte> VacationTypeRepository { get; }
        IGenericAuditRepository<VacationCollectType, byte> VacationCollectTypeRepository { get; }
        IGenericAuditRepository<CentralVacationType, int> CentralVacationTypeRepository { get; }
        IGenericAuditRepository<DayRate, byte> DayRateRepository { get; }
        IGenericAuditRepository<GeneralTerminatedReason, int> GeneralTerminatedReasonRepository { get; }
        IGenericAuditRepository<KeepingType, int> KeepingTypeRepository { get; }
        /// <summary>
        /// Budget is read-only here: IGenericReadRepository offers GetById(int), GetAll,
        /// GetAllAsQueryable and Find, but no Add, Edit or Remove.
        /// </summary>
        IGenericReadRepository<Budget> BudgetRepository { get; }

        IGenericAuditRepository<Faculty, short> FacultyRepository { get; }
        IGenericAuditRepository<FineSpecialization, int> FineSpecializationRepository { get; }
        IGenericAuditRepository<Language, int> LanguageRepository { get; }
        IGenericAuditRepository<Specialization, int> SpecializationRepository { get; }
        IGenericAuditRepository<University, int> UniversityRepository { get; }
        /// <summary>
        /// Education types use the plain generic repository with int ids, unlike the other
        /// education lookups around them.
        /// </summary>
        IGenericRepository<EducationType, int> EducationTypeRepository { get; }
        IGenericAuditRepository<Qualification, int> QualificationRepository { get; }
        IGenericAuditRepository<Grade, int> GradeRepository { get; }
        IGenericAuditRepository<TimeScheduleType, int> TimeScheduleTypeRepository { get; }
        IGenericAuditRepository<VacationCalculationMethods, byte> VacationCalculationMethodsRepository { get; }
        /// <summary>
        /// The annual-discount and detail rows of vacation calculation methods use plain generic
        /// repositories with int ids, while their parent uses the audit variant with a byte key.
        /// </summary>
        IGenericRepository<VacationCalculationMethodsAnnualDiscount, int> VacationCalculationMethodsAnnualDiscountRepository { get; }
        IGenericRepository<VacationCalculationMethodsDetail, int> VacationCalculationMethodsDetailRepository { get; }

        #region Personal
        /// <summary>
        /// Employees have their own repository interface instead of a generic one.
        /// </summary>
        IEmployeeRepo<Employee> EmployeeRepo { get; }
        /// <summary>
        /// The organisational lookups in this group are all read-only, so these entities cannot be
        /// changed through these properties. Their queryable method is GetAllAsQueryable, not the
        /// GetAllQueryable name used by IGenericRepository.
        /// </summary>
        IGenericReadRepository<Department> DepartmentRepository { get; }
        IGenericReadRepository<Division> DivisionRepository { get; }
        IGenericReadRepository<EmployeeGroup> EmployeeGroupRepository { get; }
        IGenericReadRepository<GeneralType> GeneralTypeRepository { get; }
        IGenericReadRepository<Level> LevelRepository { get; }
        IGenericReadRepository<Location> LocationRepository { get; }
        IGenericReadRepository<Position> PositionRepository { get; }
        IGenericReadRepository<Section> SectionRepository { get; }
        #endregion

        /// <summary>
        /// Security user data is exposed read-only, like the organisational lookups above.
        /// </summary>
        IGenericReadRepository<SecurityUserEmployee> SecurityUserEmployeeRepo {  get; }
        IGenericReadRepository<SecurityUser> SecurityUserRepo { get; }

        /// <summary>
        /// PenaltiesRepository is IPenaltiesRepo closed over Penalties, so its GetAll returns
        /// List&lt;Penalties&gt;, and it adds a search-filtered queryable.
        /// </summary>
        IPenaltiesRepo<Penalties> PenaltiesRepository { get; }
        IPromotionRepo<Promotion> PromotionRepository { get; }

        /// <summary>
        /// Leave transactions are the only repository here that uses the navigation variant of the
        /// audit interface.
        /// </summary>
        IGenericAuditNavigationRepository<LeaveTransaction, int> LeaveTransactionRepository { get; }

        IGenericAuditRepository<ResignationReason, byte> ResignationReasonRepository { get; }
        IGenericAuditRepository<EmployeeResignationReason, int> EmployeeResignationReasonRepository { get; }
        IGenericAuditRepository<Keeping, int> KeepingRepository { get; }
        /// <summary>
        /// ChangeMaritalStatus, WorkCube and MilitaryData are written with the Entities.Personal
        /// prefix.
        /// </summary>
        IGenericAuditRepository<Entities.Personal.ChangeMaritalStatus, int> ChangeMaritalStatusRepository { get; }
        IGenericAuditRepository<HealthCard, int> HealthCardRepository { get; }
        IGenericAuditRepository<EmployeeHealthIDCard, int> EmployeeHealthIDCardRepository { get; }
        IGenericAuditRepository<EmployeeCriminalInvestigation, int> EmployeeCriminalInvestigationRepository { get; }
        IGenericAuditRepository<ContractsRenewal, int> ContractsRenewalRepository { get; }
        /// <summary>
        /// LaporOfficeReceiptRepository is typed over Entities.Personal.WorkCube, so go by that
        /// type when querying.
        /// </summary>
        IGenericAuditRepository<Entities.Personal.WorkCube, int> LaporOfficeReceiptRepository { get; }
        IGenericAuditRepository<Entities.Personal.MilitaryData, int> MilitaryDataRepository { get; }
        IChatRoomRepo<Entities.Chat.ChatRoom> ChatRoomRepo { get; }

        /// <summary>
        /// TimeSheetRepo closes IAttendanceSheetRepo over TimeSheet and carries the attendance
        /// close, reopen and time-sheet save operations.
        /// </summary>
        IAttendanceSheetRepo<Entities.Attendance.TimeSheet> TimeSheetRepo { get; }

        /// <summary>
        /// These two repositories are not generic: one covers closing-period and FCM token queries,
        /// the other config parameter lookups by key.
        /// </summary>
        IHRCommonRepo HRCommonRepo { get; }
        IConfigParametersRepo ConfigParametersRepo { get; }
    }
}
