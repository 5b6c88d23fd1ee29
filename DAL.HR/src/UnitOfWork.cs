/*
 * Repositories are handed out as properties, each built on first read and then reused, and all of
 * them work on the one HRContext given to the constructor. A caller stages changes through any of
 * them, optionally sets LogData, then calls Commit, which saves everything at once. When auditing
 * is on, Commit also uses Dapper to write one AuditTrail row per saved entity over a separate SQL
 * connection. Dispose ends the unit by disposing that shared context.
 */
using Dapper;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.IRepositories;
using DAL.HR.IRepositories.Attendance;
using DAL.HR.IRepositories.Chat;
using DAL.HR.IRepositories.Personal;
using DAL.HR.Repositories;
using DAL.HR.Repositories.Attendance;
using DAL.HR.Repositories.Chat;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DAL.HR
{
    /// <summary>
    /// Every HR repository over one HRContext, each made on first use. Commit saves the staged
    /// changes and, when LogData asks for it, records them in the log database's AuditTrail.
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// Shared by every repository this unit creates, so one Commit saves changes staged through
        /// any of them; Dispose disposes it here.
        /// </summary>
        private readonly HRContext _context;
        /// <summary>
        /// Cache keyed by the type argument passed to Repo, so each property yields one instance
        /// for the life of this unit.
        /// </summary>
        private readonly Dictionary<Type, object> _repositories = new();

        /// <summary>
        /// Nothing but the context is stored here; repositories are created lazily when their
        /// properties are first read.
        /// </summary>
        public UnitOfWork(HRContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Must be set before Commit to get audit rows; its ActionBy, IPAddress, MenuCode and
        /// WinUserName are copied unchanged into every row written.
        /// </summary>
        public LogData LogData { get; set; }

        /// <summary>
        /// Returns the count from SaveChanges, not the number of audit rows written.
        /// </summary>
        public int Commit()
        {
            // A null LogData, a false flag or a null flag all take this plain save, e.g. LogData
            // == null saves and writes no audit rows.
            if (LogData?.IsAuditingDataEnabled != true)
                return _context.SaveChanges();

            // Keys of removed and changed rows are read before saving; keys of added rows only
            // after, once the database has generated them.
            var changes = _context.ChangeTracker.Entries()
                .Where(p => !p.Metadata.IsOwned() && p.State is EntityState.Added or EntityState.Modified or EntityState.Deleted)
                .Select(p => (Entry: p, Action: p.State.ToString(), Key: KeyOf(p)))
                .ToList();
            // SaveChanges resets Added and Modified entries to Unchanged and detaches Deleted
            // ones, which is why Action was captured into the list beforehand.
            var result = _context.SaveChanges();

            // One local timestamp is taken after the save and shared by all rows of this commit.
            var actionDate = DateTime.Now;
            // This connection is separate from the context's, so the audit insert runs after the
            // save has completed; if it throws, Commit throws with the entity changes already
            // saved.
            using var cn = new System.Data.SqlClient.SqlConnection(ConnectionManager.BranchLogConnectionString);
            // Given a sequence, Dapper runs the INSERT once per element, so an empty change list
            // writes nothing; the key of an Added row is read again here because the value
            // captured before saving may not be the final one.
            cn.Execute(@"INSERT INTO AuditTrail (TableName, KeyValue, Action, ActionBy, IPAddress, MenuCode, WinUserName, ActionDate)
                         VALUES (@TableName, @KeyValue, @Action, @ActionBy, @IPAddress, @MenuCode, @WinUserName, @ActionDate)",
                changes.Select(p => new
                {
                    TableName = p.Entry.Metadata.GetTableName(),
                    KeyValue = p.Action == nameof(EntityState.Added) ? KeyOf(p.Entry) : p.Key,
                    p.Action,
                    LogData.ActionBy,
                    LogData.IPAddress,
                    LogData.MenuCode,
                    LogData.WinUserName,
                    ActionDate = actionDate
                }));
            // The saved-entry count from SaveChanges, unaffected by how many audit rows went in.
            return result;
        }

        /// <summary>
        /// Joins the current values of all primary-key properties in key order, e.g. a two-part key
        /// with values 5 and 3 gives "5,3"; a one-part key gives just its value.
        /// </summary>
        private static string KeyOf(EntityEntry entry)
            => string.Join(",", entry.Metadata.FindPrimaryKey()!.Properties.Select(p => entry.Property(p.Name).CurrentValue));

        /// <summary>
        /// Repositories already handed out hold this same context, so they should not be used after
        /// Dispose.
        /// </summary>
        public void Dispose() => _context.Dispose();

        /// <summary>
        /// Returns the cached instance for TRepo, calling create only on the first request for that
        /// type.
        /// </summary>
        private TRepo Repo<TRepo>(Func<TRepo> create)
        {
            // On a miss the new instance is stored and assigned in one step, so the cast below
            // works on the same object either way.
            if (!_repositories.TryGetValue(typeof(TRepo), out var repository))
                _repositories[typeof(TRepo)] = repository = create();
            return (TRepo)repository;
        }

        /// <summary>
        /// The cache key is the GenericRepository&lt;T, TId&gt; type alone, so keepCreation takes
        /// effect only on the first request for an entity; every property below passes true when
        /// typed as an audit repository and false otherwise.
        /// </summary>
        private GenericRepository<T, TId> Generic<T, TId>(bool keepCreation) where T : class
            => Repo(() => new GenericRepository<T, TId>(_context, keepCreation));

        /// <summary>
        /// Each property goes through the cache, so reading the same property twice gives the same
        /// repository object.
        /// </summary>
        public IGenericAuditRepository<Basis, int> BasisRepository => Generic<Basis, int>(true);
        /// <summary>
        /// Exposed as a plain generic repository, so the creation flag is false like every other
        /// non-audit property.
        /// </summary>
        public IGenericRepository<InsuranceType, byte> InsuranceTypeRepository => Generic<InsuranceType, byte>(false);
        public IGenericAuditRepository<BankAccountType, int> BankAccountTypeRepository => Generic<BankAccountType, int>(true);
        public IGenericAuditRepository<BonusType, int> BonusTypeRepository => Generic<BonusType, int>(true);
        public IGenericAuditRepository<BonusGift, int> BonusGiftRepository => Generic<BonusGift, int>(true);
        public IGenericAuditRepository<InstallmentType, int> InstallmentTypeRepository => Generic<InstallmentType, int>(true);
        public IGenericAuditRepository<MaritalStatus, byte> MaritalStatusRepository => Generic<MaritalStatus, byte>(true);
        public IGenericAuditRepository<PayrollGroup, int> PayrollGroupRepository => Generic<PayrollGroup, int>(true);
        public IGenericAuditRepository<Currency, byte> CurrencyRepository => Generic<Currency, byte>(true);
        public IGenericAuditRepository<Pension, int> PensionRepository => Generic<Pension, int>(true);
        public IGenericAuditRepository<TaxSheet, int> TaxSheetRepository => Generic<TaxSheet, int>(true);
        public IGenericAuditRepository<Bank, byte> BankRepository => Generic<Bank, byte>(true);
        public IGenericAuditRepository<BankFileDesign, int> BankFileDesignRepository => Generic<BankFileDesign, int>(true);
        public IGenericAuditRepository<Account, string> AccountRepository => Generic<Account, string>(true);
        public IGenericAuditRepository<CalculateType, int> CalculateTypeRepository => Generic<CalculateType, int>(true);
        public IGenericAuditRepository<SpecialRegister, byte> SpecialRegisterRepository => Generic<SpecialRegister, byte>(true);
        public IGenericAuditRepository<SystemPayment, byte> SystemPaymentRepository => Generic<SystemPayment, byte>(true);
        public IGenericAuditRepository<TaxSheetBand, byte> TaxSheetBandRepository => Generic<TaxSheetBand, byte>(true);
        public IGenericAuditRepository<TaxTotal2023, string> TaxTotal2023Repository => Generic<TaxTotal2023, string>(true);
        public IGenericRepository<SocialInsuranceJob, string> SocialInsuranceJobRepository => Generic<SocialInsuranceJob, string>(false);
        public IGenericAuditRepository<EmployeeGrade, int> EmployeeGradeRepository => Generic<EmployeeGrade, int>(true);
        public IGenericAuditRepository<Religion, byte> ReligionRepository => Generic<Religion, byte>(true);
        public IGenericAuditRepository<HolidaysMap, long> HolidaysMapRepository => Generic<HolidaysMap, long>(true);
        public IGenericAuditRepository<Guest, byte> GuestRepository => Generic<Guest, byte>(true);
        public IGenericAuditRepository<PenaltyCategories, int> PenaltyCategoriesRepository => Generic<PenaltyCategories, int>(true);
        public IGenericAuditRepository<PenaltiesList, short> PenaltiesListRepository => Generic<PenaltiesList, short>(true);
        public IGenericAuditRepository<BusDirections, int> BusDirectionsRepository => Generic<BusDirections, int>(true);
        public IGenericAuditRepository<Cities, int> CitiesRepository => Generic<Cities, int>(true);
        public IGenericAuditRepository<GroupBusDirection, int> GroupBusDirectionRepository => Generic<GroupBusDirection, int>(true);
        public IGenericRepository<CityAllowanceLevel, int> CityAllowanceLevelRepository => Generic<CityAllowanceLevel, int>(false);
        public IGenericAuditRepository<SubContractGroups, int> ContractGroupRepository => Generic<SubContractGroups, int>(true);
        public IGenericAuditRepository<Contract, byte> ContractRepository => Generic<Contract, byte>(true);
        public IGenericAuditRepository<HealthIDType, int> HealthIDTypeRepository => Generic<HealthIDType, int>(true);
        public IGenericAuditRepository<Insurer, int> InsurerRepository => Generic<Insurer, int>(true);
        public IGenericAuditRepository<HealthInsuranceTypes, int> HealthInsuranceTypesRepository => Generic<HealthInsuranceTypes, int>(true);
        public IGenericAuditRepository<DocumentsTypes, int> DocumentsTypesRepository => Generic<DocumentsTypes, int>(true);
        public IGenericRepository<HealthInsuranceFamily, int> HealthInsuranceFamilyRepository => Generic<HealthInsuranceFamily, int>(false);
        public IGenericAuditRepository<InvestigationRelatedTypes, int> InvestigationRelatedTypesRepository => Generic<InvestigationRelatedTypes, int>(true);
        public IGenericAuditRepository<PromotionReason, byte> PromotionReasonRepository => Generic<PromotionReason, byte>(true);
        public IGenericAuditRepository<Restaurant, int> RestaurantRepository => Generic<Restaurant, int>(true);
        public IGenericAuditRepository<Military, byte> MilitaryRepository => Generic<Military, byte>(true);
        public IGenericAuditRepository<Nationality, byte> NationalityRepository => Generic<Nationality, byte>(true);
        public IGenericAuditRepository<MedicalType, int> MedicalTypeRepository => Generic<MedicalType, int>(true);
        public IGenericAuditRepository<WorkQuitTypes, int> WorkQuitTypesRepository => Generic<WorkQuitTypes, int>(true);
        public IGenericAuditRepository<RelativeTypes, int> RelativeTypesRepository => Generic<RelativeTypes, int>(true);
        public IGenericAuditRepository<VacationType, byte> VacationTypeRepository => Generic<VacationType, byte>(true);
        public IGenericAuditRepository<VacationCollectType, byte> VacationCollectTypeRepository => Generic<VacationCollectType, byte>(true);
        public IGenericAuditRepository<CentralVacationType, int> CentralVacationTypeRepository => Generic<CentralVacationType, int>(true);
        public IGenericAuditRepository<DayRate, byte> DayRateRepository => Generic<DayRate, byte>(true);
        public IGenericAuditRepository<GeneralTerminatedReason, int> GeneralTerminatedReasonRepository => Generic<GeneralTerminatedReason, int>(true);
        public IGenericAuditRepository<KeepingType, int> KeepingTypeRepository => Generic<KeepingType, int>(true);
        /// <summary>
        /// Budget is exposed only through the read interface, whose GetById always takes an int.
        /// </summary>
        public IGenericReadRepository<Budget> BudgetRepository => Generic<Budget, int>(false);
        public IGenericAuditRepository<Faculty, short> FacultyRepository => Generic<Faculty, short>(true);
        public IGenericAuditRepository<FineSpecialization, int> FineSpecializationRepository => Generic<FineSpecialization, int>(true);
        public IGenericAuditRepository<Language, int> LanguageRepository => Generic<Language, int>(true);
        public IGenericAuditRepository<Specialization, int> SpecializationRepository => Generic<Specialization, int>(true);
        public IGenericAuditRepository<University, int> UniversityRepository => Generic<University, int>(true);
        public IGenericRepository<EducationType, int> EducationTypeRepository => Generic<EducationType, int>(false);
        public IGenericAuditRepository<Qualification, int> QualificationRepository => Generic<Qualification, int>(true);
        public IGenericAuditRepository<Grade, int> GradeRepository => Generic<Grade, int>(true);
        public IGenericAuditRepository<TimeScheduleType, int> TimeScheduleTypeRepository => Generic<TimeScheduleType, int>(true);
        public IGenericAuditRepository<VacationCalculationMethods, byte> VacationCalculationMethodsRepository => Generic<VacationCalculationMethods, byte>(true);
        public IGenericRepository<VacationCalculationMethodsAnnualDiscount, int> VacationCalculationMethodsAnnualDiscountRepository => Generic<VacationCalculationMethodsAnnualDiscount, int>(false);
        public IGenericRepository<VacationCalculationMethodsDetail, int> VacationCalculationMethodsDetailRepository => Generic<VacationCalculationMethodsDetail, int>(false);
        /// <summary>
        /// Specialised repositories are built with only the shared context and cached by their
        /// interface type.
        /// </summary>
        public IEmployeeRepo<Employee> EmployeeRepo => Repo(() => new EmployeeRepo(_context));
        public IGenericReadRepository<Department> DepartmentRepository => Generic<Department, int>(false);
        public IGenericReadRepository<Division> DivisionRepository => Generic<Division, int>(false);
        public IGenericReadRepository<EmployeeGroup> EmployeeGroupRepository => Generic<EmployeeGroup, int>(false);
        public IGenericReadRepository<GeneralType> GeneralTypeRepository => Generic<GeneralType, int>(false);
        public IGenericReadRepository<Level> LevelRepository => Generic<Level, int>(false);
        public IGenericReadRepository<Location> LocationRepository => Generic<Location, int>(false);
        public IGenericReadRepository<Position> PositionRepository => Generic<Position, int>(false);
        public IGenericReadRepository<Section> SectionRepository => Generic<Section, int>(false);
        public IGenericReadRepository<SecurityUserEmployee> SecurityUserEmployeeRepo => Generic<SecurityUserEmployee, int>(false);
        public IGenericReadRepository<SecurityUser> SecurityUserRepo => Generic<SecurityUser, int>(false);
        /// <summary>
        /// Cached like the generic ones, so every caller of this property gets the same repository
        /// over the shared context.
        /// </summary>
        public IPenaltiesRepo<Penalties> PenaltiesRepository => Repo(() => new PenaltiesRepo(_context));
        public IPromotionRepo<Promotion> PromotionRepository => Repo(() => new PromotionRepo(_context));
        /// <summary>
        /// The only property typed as an audit navigation repository; it still uses the shared
        /// generic class with the flag set to true.
        /// </summary>
        public IGenericAuditNavigationRepository<LeaveTransaction, int> LeaveTransactionRepository => Generic<LeaveTransaction, int>(true);
        public IGenericAuditRepository<ResignationReason, byte> ResignationReasonRepository => Generic<ResignationReason, byte>(true);
        public IGenericAuditRepository<EmployeeResignationReason, int> EmployeeResignationReasonRepository => Generic<EmployeeResignationReason, int>(true);
        public IGenericAuditRepository<Keeping, int> KeepingRepository => Generic<Keeping, int>(true);
        public IGenericAuditRepository<Entities.Personal.ChangeMaritalStatus, int> ChangeMaritalStatusRepository => Generic<Entities.Personal.ChangeMaritalStatus, int>(true);
        public IGenericAuditRepository<HealthCard, int> HealthCardRepository => Generic<HealthCard, int>(true);
        public IGenericAuditRepository<EmployeeHealthIDCard, int> EmployeeHealthIDCardRepository => Generic<EmployeeHealthIDCard, int>(true);
        public IGenericAuditRepository<EmployeeCriminalInvestigation, int> EmployeeCriminalInvestigationRepository => Generic<EmployeeCriminalInvestigation, int>(true);
        public IGenericAuditRepository<ContractsRenewal, int> ContractsRenewalRepository => Generic<ContractsRenewal, int>(true);
        /// <summary>
        /// The property name differs from its entity type WorkCube; the cache is keyed by entity,
        /// not by property name.
        /// </summary>
        public IGenericAuditRepository<Entities.Personal.WorkCube, int> LaporOfficeReceiptRepository => Generic<Entities.Personal.WorkCube, int>(true);
        public IGenericAuditRepository<Entities.Personal.MilitaryData, int> MilitaryDataRepository => Generic<Entities.Personal.MilitaryData, int>(true);
        public IChatRoomRepo<Entities.Chat.ChatRoom> ChatRoomRepo => Repo(() => new ChatRoomRepo(_context));
        public IAttendanceSheetRepo<Entities.Attendance.TimeSheet> TimeSheetRepo => Repo(() => new AttendanceSheetRepo(_context));
        /// <summary>
        /// Closing-period and token lookups share this unit's context, so they see the same tracked
        /// entities as the other repositories.
        /// </summary>
        public IHRCommonRepo HRCommonRepo => Repo(() => new HRCommonRepo(_context));
        /// <summary>
        /// Last cached repository; it is built like the others, with only the shared context.
        /// </summary>
        public IConfigParametersRepo ConfigParametersRepo => Repo(() => new ConfigParametersRepo(_context));
    }
}
