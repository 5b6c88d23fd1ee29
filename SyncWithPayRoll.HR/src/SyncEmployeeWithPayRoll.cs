/*
 * Copies an HR employee into the payroll database. SyncWithPayRoll stamps the employee's code onto
 * its social insurance, writes the Employees row with AddEmployee or UpdateEmployee, brings
 * Salary_Details into line through SyncSalaryDetails, and then calls UpdateConfigParameter with
 * the branch connection string. The add, update, social insurance and salary methods each open
 * their own SqlConnection and start no transaction, so nothing here undoes earlier writes when a
 * later one fails. Dapper fills each @name in the SQL from the same-named property of the object
 * passed in, so the SQL text and the entity classes must stay in step. SyncDeleteEmployee clears
 * the same three tables in the background.
 */
using Dapper;
using DAL.HR.Entities;
using DAL.HR.ApplicationContext;
using System.Data;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALTATO.Dapper;
using System.Threading.Tasks;

namespace SyncWithPayRoll.HR
{
    /// <summary>
    /// Copies one HR employee, its social insurance and its salary items into payroll. Add and
    /// update run on the calling thread; delete runs in the background.
    /// </summary>
    public class SyncEmployeeWithPayRoll:SyncCommon
    {
        /// <summary>
        /// The entity must not be null, and its Audit and SalaryDetails must be set too.
        /// SyncSalaryDetails reads entity.Audit.CreationDate and loops over entity.SalaryDetails,
        /// so a null there throws after the Employees row has already been written.
        /// </summary>
        public static void SyncWithPayRoll(Employee entity, bool isAdd)
        {
            // The branch connection string is used only by UpdateConfigParameter at the end; every
            // payroll write gets the payroll string.
            string? connectionString = ConnectionManager.BranchConnectionString;
            string? payrollConnectionString = ConnectionManager.PayrollConnectionString;
            try
            {
                // The social insurance row is keyed by EmployeeCode. The code is copied from the
                // employee before the insert or update writes that row.
                if (entity.SocialInsurance != null)
                {
                    // This sets the property on the caller's own SocialInsurance object, so the
                    // caller still sees the new code after the method returns.
                    entity.SocialInsurance.EmployeeCode = entity.EmployeeCode;
                }
                // isAdd alone chooses INSERT or UPDATE. An UPDATE for a code not yet in payroll
                // changes zero rows and adds nothing.
                if (isAdd)
                {
                    AddEmployee(entity, payrollConnectionString);
                }
                else
                {
                    UpdateEmployee(entity, payrollConnectionString);
                }

                // Runs after the employee row has been written. UpdateConfigParameter is reached
                // only when all writes succeed; any exception goes back to the caller.
                SyncSalaryDetails(entity, payrollConnectionString);
                UpdateConfigParameter(connectionString);
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the same exception with its original stack trace, so the
                // caller can see which write failed.
                throw;
            }
        }

        /// <summary>
        /// The column list and the VALUES list are matched by position. Adding, removing or
        /// reordering a name in one list without the same change in the other shifts values into
        /// the wrong columns or makes the counts differ. Every @ name must also exist as an
        /// Employee property for Dapper to fill it.
        /// </summary>
        public static void AddEmployee(Employee entity, string? payrollConnectionString)
        {
            var sb = new StringBuilder();
            sb.AppendLine("INSERT INTO Employees (");
            sb.AppendLine(" EmployeeCode, Name, Arabic_Name, Sex, BirthDate,");
            sb.AppendLine(" BirthDateHijri, BirthCityCode, BirthDestination, BirthDestinationArabic, LocationCode, DivisionCode,");
            sb.AppendLine(" DepartmentCode, SectionCode, PositionCode, LevelCode, LokerNumber, IDTypeCode,");
            sb.AppendLine(" IdIssueFrom, IdIssueFromArabic, IdNumber, IDpolice_station, IdCityCode, IdIssueDate,");
            sb.AppendLine(" IdExpireDate, Blood, Children_Number, ContractCode, HiringDate, HiringDateHijri,");
            sb.AppendLine(" ContractDate, ContractDateHijri, ContractExpireDate, ContractExpireDateHijri, ProbationDate, ProbationDateHijri,");
            sb.AppendLine(" ExperienceDate, ExperienceDateHijri, NextWageReviewDate, LastWage, LastWageHijri, ChainDate,");
            sb.AppendLine(" InsuranceCode, InsuranceNumber, ReligionCode, NationalityCode, TotalSalary,");
            sb.AppendLine(" MaritalCode, RestaurantCode, GeneralTypeCode, CurrencyCode, TempValue, New,");
            // BankAccountNumber and the address and ID fields are written only here. Neither
            // UpdateEmployee below nor the resignation update sets them, so later HR edits to them
            // do not reach payroll through this code.
            sb.AppendLine(" ResignationCode, ResignationDate, ResignationDateHijri, Hirable, ResignationComment, BankCode,");
            sb.AppendLine(" BankAccountNumber, Active, GuestCode, CityCode, EngFullAddress,");
            sb.AppendLine(" ArabicFullAddress, OldFullAddress, Area, Police_Station, EngArea, EngPolice_Station,");
            sb.AppendLine(" Minimum12, FixedServeCharge, MotherName, Telephone, Mobile, EMail,");
            sb.AppendLine(" CurrPercent, Hidden, Transfer, VacationCalcCode, DayRate, AccountCode,");
            sb.AppendLine(" CostCenter, AccountHours, OldSalary, RoomNumber, RetestMedical, Liveinsurance,");
            sb.AppendLine(" BasicSalary, ServiceFixedFactor, StopPayment,");
            sb.AppendLine(" NotApplicableToHolidayAllowance, TaskForce, ExSalary, Security, ColleagueBox, StopSalaryReason,");
            sb.AppendLine(" NotApplicableToTransportationAllowance, StopSalary, ResignationPostingDate, ResignationPostingDateHijri, PensionCode,");
            sb.AppendLine(" GrossUpCode, StopPaymentThisMonthOnly, SpecialID, TimeRuleCode, EmployeeType, WorkHoures,");
            sb.AppendLine(" SickOld, TaxTypeCode, HRStatusCode, PayStatusCode, KeepHimActiveForOneMonth, PostingRecordDate,");
            sb.AppendLine(" LastMyoffsetBoll, EmployeeGradeCode, ProjectCode, Org4Code, Org5Code, Org6Code, Org7Code, Org8Code, Org9Code, MDT");
            sb.AppendLine(")");
            sb.AppendLine("VALUES (");
            sb.AppendLine(" @EmployeeCode, @Name, @Arabic_Name, @Sex, @BirthDate,");
            sb.AppendLine(" @BirthDateHijri, @BirthCityCode, @BirthDestination, @BirthDestinationArabic, @LocationCode, @DivisionCode,");
            sb.AppendLine(" @DepartmentCode, @SectionCode, @PositionCode, @LevelCode, @LokerNumber, @IDTypeCode,");
            sb.AppendLine(" @IdIssueFrom, @IdIssueFromArabic, @IdNumber, @IDpolice_station, @IdCityCode, @IdIssueDate,");
            sb.AppendLine(" @IdExpireDate, @Blood, @Children_Number, @ContractCode, @HiringDate, @HiringDateHijri,");
            sb.AppendLine(" @ContractDate, @ContractDateHijri, @ContractExpireDate, @ContractExpireDateHijri, @ProbationDate, @ProbationDateHijri,");
            sb.AppendLine(" @ExperienceDate, @ExperienceDateHijri, @NextWageReviewDate, @LastWage, @LastWageHijri, @ChainDate,");
            sb.AppendLine(" @InsuranceCode, @InsuranceNumber, @ReligionCode, @NationalityCode, @TotalSalary,");
            sb.AppendLine(" @MaritalCode, @RestaurantCode, @GeneralTypeCode, @CurrencyCode, @TempValue, @New,");
            sb.AppendLine(" @ResignationCode, @ResignationDate, @ResignationDateHijri, @Hirable, @ResignationComment, @BankCode,");
            sb.AppendLine(" @BankAccountNumber, @Active, @GuestCode, @CityCode, @EngFullAddress,");
            sb.AppendLine(" @ArabicFullAddress, @OldFullAddress, @Area, @Police_Station, @EngArea, @EngPolice_Station,");
            sb.AppendLine(" @Minimum12, @FixedServeCharge, @MotherName, @Telephone, @Mobile, @EMail,");
            sb.AppendLine(" @CurrPercent, @Hidden, @Transfer, @VacationCalcCode, @DayRate, @AccountCode,");
            sb.AppendLine(" @CostCenter, @AccountHours, @OldSalary, @RoomNumber, @RetestMedical, @Liveinsurance,");
            sb.AppendLine(" @BasicSalary, @ServiceFixedFactor, @StopPayment,");
            sb.AppendLine(" @NotApplicableToHolidayAllowance, @TaskForce, @ExSalary, @Security, @ColleagueBox, @StopSalaryReason,");
            sb.AppendLine(" @NotApplicableToTransportationAllowance, @StopSalary, @ResignationPostingDate, @ResignationPostingDateHijri, @PensionCode,");
            sb.AppendLine(" @GrossUpCode, @StopPaymentThisMonthOnly, @SpecialID, @TimeRuleCode, @EmployeeType, @WorkHoures,");
            sb.AppendLine(" @SickOld, @TaxTypeCode, @HRStatusCode, @PayStatusCode, @KeepHimActiveForOneMonth, @PostingRecordDate,");
            // MDT comes from the database server clock via GETDATE(), not from the entity.
            sb.AppendLine(" @LastMyoffsetBoll, @EmployeeGradeCode, @ProjectCode, @Org4Code, @Org5Code, @Org6Code, @Org7Code, @Org8Code, @Org9Code, GETDATE()");
            sb.AppendLine(");");
            using IDbConnection cnn = new SqlConnection(payrollConnectionString);
            // The using declaration disposes this connection when the method returns, after the
            // social insurance insert below, which opens a separate connection of its own.
            cnn.Execute(sb.ToString(), entity);
            // The social insurance insert uses its own connection and no shared transaction. If it
            // fails, the employee row just inserted stays in payroll.
            if (entity.SocialInsurance != null)
            {
                // AddSocialInsurance takes EmployeeCode from the SocialInsurance object itself.
                // SyncWithPayRoll copies the code there first, so a direct caller of AddEmployee
                // has to do the same.
                AddSocialInsurance(entity.SocialInsurance, payrollConnectionString);
            }
        }

        /// <summary>
        /// The row is matched by EmployeeCode only. When no row matches, no error is raised and the
        /// social insurance update below still runs.
        /// </summary>
        public static void UpdateEmployee(Employee entity, string? payrollConnectionString)
        {
            var sb = new StringBuilder();
            // Updates a subset of the columns AddEmployee inserts. Address, bank and resignation
            // fields are not touched here; SyncEmployeeResignation.UpdateEmployee writes the
            // resignation columns.
            sb.AppendLine("UPDATE Employees SET");
            sb.AppendLine(" Name = @Name, Arabic_Name = @Arabic_Name, Sex = @Sex, BirthDate = @BirthDate,");
            sb.AppendLine(" BirthDateHijri = @BirthDateHijri, LocationCode = @LocationCode, DivisionCode = @DivisionCode,");
            sb.AppendLine(" DepartmentCode = @DepartmentCode, SectionCode = @SectionCode, PositionCode = @PositionCode, LevelCode = @LevelCode,");
            sb.AppendLine(" ContractCode = @ContractCode, HiringDate = @HiringDate, HiringDateHijri = @HiringDateHijri,");
            sb.AppendLine(" ContractDate = @ContractDate, ContractDateHijri = @ContractDateHijri, ContractExpireDate = @ContractExpireDate, ContractExpireDateHijri = @ContractExpireDateHijri,");
            sb.AppendLine(" ProbationDate = @ProbationDate, ProbationDateHijri = @ProbationDateHijri,");
            sb.AppendLine(" InsuranceCode = @InsuranceCode, NationalityCode = @NationalityCode, TotalSalary = @TotalSalary,");
            sb.AppendLine(" MaritalCode = @MaritalCode, GeneralTypeCode = @GeneralTypeCode, CurrencyCode = @CurrencyCode,");
            // SyncEmployeeResignation.UpdateEmployee also writes Active, so whichever of the two
            // writes lands last decides the stored value. The resignation write runs in a
            // background task, so the caller's call order does not fix which one lands last.
            sb.AppendLine(" New = @New, Active = @Active, GuestCode = @GuestCode,");
            sb.AppendLine(" BasicSalary = @BasicSalary, Security = @Security,");
            sb.AppendLine(" SpecialID = @SpecialID, EmployeeType = @EmployeeType,");
            sb.AppendLine(" EmployeeGradeCode = @EmployeeGradeCode");
            sb.AppendLine("WHERE EmployeeCode = @EmployeeCode;");
            using IDbConnection cnn = new SqlConnection(payrollConnectionString);
            cnn.Execute(sb.ToString(), entity);

            if (entity.SocialInsurance != null)
            {
                // If payroll has no SocialInsurance row for this code, the UPDATE changes nothing
                // and no row is created.
                UpdateSocialInsurance(entity.SocialInsurance, payrollConnectionString);
            }
        }

        /// <summary>
        /// Makes Salary_Details for this employee match entity.SalaryDetails, keyed by
        /// (EmployeeCode, BandCode). Missing rows are inserted, matching rows updated, and rows
        /// absent from the entity deleted. The rows are loaded once at the start, so the delete
        /// step compares against the table as it was before this sync's inserts.
        /// </summary>
        public static void SyncSalaryDetails(Employee entity, string? payrollConnectionString)
        {
            using IDbConnection cnn = new SqlConnection(payrollConnectionString);

            // Loads this employee's current payroll rows once. SELECT * maps each returned column
            // onto SalaryDetail by name; the code below compares only EmployeeCode and BandCode
            // and copies SerialAuto.
            var dbSalaryDetails = cnn.Query<SalaryDetail>(
                    "SELECT * FROM Salary_Details WHERE EmployeeCode = @EmployeeCode",
                    new { EmployeeCode = entity.EmployeeCode }
                    ).ToList();
            // createdDate becomes RecordAddDate on every inserted band. A band first added when
            // the employee is edited long after creation is still stamped with the employee's
            // creation date, not the edit date.
            var createdDate = entity.Audit.CreationDate;
            // If ModificationDate is null, the creation date is written as RecordChangeDate.
            var updateDate = entity.Audit.ModificationDate ?? createdDate;
            // The SELECT filters by entity.EmployeeCode, but matching and inserts use each item's
            // own EmployeeCode, so items must carry the entity's code. An item with another code,
            // such as 0, never matches and is inserted under that code. A loaded row with the same
            // BandCode is then deleted unless another item matches it.
            foreach (var item in entity.SalaryDetails)
            {
                // The loaded list is not refreshed after an insert. Two entity items with the same
                // new BandCode would both be inserted; with an existing BandCode, both would
                // update the same row and the last one wins.
                var dbItem = dbSalaryDetails.FirstOrDefault(x => x.EmployeeCode == item.EmployeeCode && x.BandCode == item.BandCode);
                // Example: payroll holds bands 10 and 20, and the entity holds 20 and 30. Band 30
                // finds no loaded row and is inserted, band 20 is updated in place, and band 10,
                // absent from the entity, is deleted after the loop.
                if (dbItem == null)
                {
                    var insertSql = new StringBuilder();
                    insertSql.AppendLine("INSERT INTO Salary_Details");
                    insertSql.AppendLine("(EmployeeCode, BandCode, Amount, ArabicAmount, EnglishAmount, CurrencyCode, CurrencyAmount, RecordAddDate)");
                    insertSql.AppendLine("VALUES");
                    insertSql.AppendLine("(@EmployeeCode, @BandCode, @Amount, @ArabicAmount, @EnglishAmount, @CurrencyCode, @CurrencyAmount, @RecordAddDate)");

                    // Only these eight columns are set. Unlike the update branch below,
                    // item.SerialAuto is left as it was, because the inserted row's key is not
                    // read back.
                    cnn.Execute(insertSql.ToString(), new
                    {
                        item.EmployeeCode,
                        item.BandCode,
                        item.Amount,
                        item.ArabicAmount,
                        item.EnglishAmount,
                        item.CurrencyCode,
                        item.CurrencyAmount,
                        RecordAddDate = createdDate
                    });
                }
                else
                {
                    // SerialAuto is copied back so the caller's entity carries the payroll row
                    // key. It is not part of the UPDATE.
                    item.SerialAuto = dbItem.SerialAuto;
                    var updateSql = new StringBuilder();
                    updateSql.AppendLine("UPDATE Salary_Details SET");
                    updateSql.AppendLine(" Amount = @Amount,");
                    updateSql.AppendLine(" ArabicAmount = @ArabicAmount,");
                    updateSql.AppendLine(" EnglishAmount = @EnglishAmount,");
                    updateSql.AppendLine(" CurrencyCode = @CurrencyCode,");
                    updateSql.AppendLine(" CurrencyAmount = @CurrencyAmount,");
                    updateSql.AppendLine(" RecordChangeDate = @RecordChangeDate");
                    updateSql.AppendLine("WHERE EmployeeCode = @EmployeeCode");
                    updateSql.AppendLine("AND BandCode = @BandCode");

                    // RecordAddDate is not in the SET list, so an updated row keeps its original
                    // add date and only RecordChangeDate moves. Every matched band is rewritten
                    // even when its amounts are unchanged, so each one gets a new RecordChangeDate
                    // on every sync.
                    cnn.Execute(updateSql.ToString(), new
                    {
                        item.Amount,
                        item.ArabicAmount,
                        item.EnglishAmount,
                        item.CurrencyCode,
                        item.CurrencyAmount,
                        item.EmployeeCode,
                        item.BandCode,
                        RecordChangeDate = updateDate
                    });
                }
            }

            // 2. DELETE - حذف السجلات القديمة اللي مش موجودة في الجديدة
            var toDelete = dbSalaryDetails
                .Where(dbItem => !entity.SalaryDetails
                    .Any(e => e.EmployeeCode == dbItem.EmployeeCode && e.BandCode == dbItem.BandCode))
                .ToList();

            // If entity.SalaryDetails is empty, every payroll salary row for this employee is
            // deleted. Each loaded SalaryDetail supplies its own EmployeeCode and BandCode as
            // parameters.
            foreach (var item in toDelete)
            {
                // One DELETE is sent per stale row, so removing three bands costs three round
                // trips on the same connection.
                var deleteSql = new StringBuilder();
                deleteSql.AppendLine("DELETE FROM Salary_Details");
                deleteSql.AppendLine("WHERE EmployeeCode = @EmployeeCode");
                deleteSql.AppendLine("AND BandCode = @BandCode");
                cnn.Execute(deleteSql.ToString(), item);
            }
        }

        /// <summary>
        /// Inserts one SocialInsurance row. The object's properties are matched by name to the @
        /// placeholders, and the placeholders by position to the column list. EmployeeCode must
        /// already be set on the object, because this method takes it from there and not from an
        /// Employee.
        /// </summary>
        public static void AddSocialInsurance(SocialInsurance entity, string payrollConnectionString)
        {
            var sb = new StringBuilder();
            sb.AppendLine("INSERT INTO SocialInsurance (");
            sb.AppendLine(" EmployeeCode, BasicEmployeeShare, BasicCompanyShare, VariableEmployeeShare, VariableCompanyShare,");
            sb.AppendLine(" MaxBasic, MaxVariable, InsuranceDate, InsuranceDateHijri, Pension, Saving, Medical,");
            sb.AppendLine(" CPension, CSaving, CMedical, CUEFund, CWMComp, CAccident, CUEContr,");
            sb.AppendLine(" MedicalBasicEmployeeAmount, MedicalBasicCompanyAmount, MedicalVariableEmployeeAmount, MedicalVariableCompanyAmount,");
            sb.AppendLine(" SocialInsuranceComment, MaxBasicAcc, MaxVariableAcc, SocialInsuranceLastChangeDate,");
            sb.AppendLine(" InsuranceSeparationDate, InsuranceSeparationDateHijri, InsurerCode, HireFormNumber,");
            sb.AppendLine(" HireFormDate, HireFormDateHijri, TerminatedFormNumber, TerminatedFormDate, TerminatedFormDateHijri,");
            sb.AppendLine(" SupportEmployee, SupportCompany, PensionEmployee, PensionCompany, RiskEmployee, RiskCompany");
            sb.AppendLine(")");
            sb.AppendLine("VALUES (");
            sb.AppendLine(" @EmployeeCode, @BasicEmployeeShare, @BasicCompanyShare, @VariableEmployeeShare, @VariableCompanyShare,");
            sb.AppendLine(" @MaxBasic, @MaxVariable, @InsuranceDate, @InsuranceDateHijri, @Pension, @Saving, @Medical,");
            sb.AppendLine(" @CPension, @CSaving, @CMedical, @CUEFund, @CWMComp, @CAccident, @CUEContr,");
            sb.AppendLine(" @MedicalBasicEmployeeAmount, @MedicalBasicCompanyAmount, @MedicalVariableEmployeeAmount, @MedicalVariableCompanyAmount,");
            sb.AppendLine(" @SocialInsuranceComment, @MaxBasicAcc, @MaxVariableAcc, @SocialInsuranceLastChangeDate,");
            sb.AppendLine(" @InsuranceSeparationDate, @InsuranceSeparationDateHijri, @InsurerCode, @HireFormNumber,");
            sb.AppendLine(" @HireFormDate, @HireFormDateHijri, @TerminatedFormNumber, @TerminatedFormDate, @TerminatedFormDateHijri,");
            sb.AppendLine(" @SupportEmployee, @SupportCompany, @PensionEmployee, @PensionCompany, @RiskEmployee, @RiskCompany");
            sb.AppendLine(" );");
            using IDbConnection cnn = new SqlConnection(payrollConnectionString);
            cnn.Execute(sb.ToString(), entity);

        }

        /// <summary>
        /// Overwrites every listed column with the object's current values, so a null property
        /// writes NULL into that column rather than leaving the payroll value. EmployeeCode is used
        /// only to find the row and is never changed.
        /// </summary>
        public static void UpdateSocialInsurance(SocialInsurance entity, string payrollConnection)
        {


            var sb = new StringBuilder();
            sb.AppendLine("UPDATE SocialInsurance SET");
            sb.AppendLine(" BasicEmployeeShare = @BasicEmployeeShare, BasicCompanyShare = @BasicCompanyShare, VariableEmployeeShare = @VariableEmployeeShare, VariableCompanyShare = @VariableCompanyShare,");
            sb.AppendLine(" MaxBasic = @MaxBasic, MaxVariable = @MaxVariable, InsuranceDate = @InsuranceDate, InsuranceDateHijri = @InsuranceDateHijri,");
            sb.AppendLine(" Pension = @Pension, Saving = @Saving, Medical = @Medical, CPension = @CPension,");
            sb.AppendLine(" CSaving = @CSaving, CMedical = @CMedical, CUEFund = @CUEFund, CWMComp = @CWMComp,");
            sb.AppendLine(" CAccident = @CAccident, CUEContr = @CUEContr, MedicalBasicEmployeeAmount = @MedicalBasicEmployeeAmount, MedicalBasicCompanyAmount = @MedicalBasicCompanyAmount,");
            sb.AppendLine(" MedicalVariableEmployeeAmount = @MedicalVariableEmployeeAmount, MedicalVariableCompanyAmount = @MedicalVariableCompanyAmount, SocialInsuranceComment = @SocialInsuranceComment, MaxBasicAcc = @MaxBasicAcc,");
            sb.AppendLine(" MaxVariableAcc = @MaxVariableAcc, SocialInsuranceLastChangeDate = @SocialInsuranceLastChangeDate, InsuranceSeparationDate = @InsuranceSeparationDate, InsuranceSeparationDateHijri = @InsuranceSeparationDateHijri,");
            sb.AppendLine(" InsurerCode = @InsurerCode, HireFormNumber = @HireFormNumber, HireFormDate = @HireFormDate, HireFormDateHijri = @HireFormDateHijri,");
            sb.AppendLine(" TerminatedFormNumber = @TerminatedFormNumber, TerminatedFormDate = @TerminatedFormDate, TerminatedFormDateHijri = @TerminatedFormDateHijri, SupportEmployee = @SupportEmployee,");
            sb.AppendLine(" SupportCompany = @SupportCompany, PensionEmployee = @PensionEmployee, PensionCompany = @PensionCompany, RiskEmployee = @RiskEmployee,");
            sb.AppendLine(" RiskCompany = @RiskCompany");
            sb.AppendLine("WHERE EmployeeCode = @EmployeeCode;");

            using IDbConnection cnn = new SqlConnection(payrollConnection);
            cnn.Execute(sb.ToString(), entity);
        }

        /// <summary>
        /// Returns as soon as the task is queued and gives the caller no result. Whether the
        /// deletes succeeded shows only through ReportSyncError.
        /// </summary>
        public static void SyncDeleteEmployee(int entityCode)
        {

            string? connectionString = ConnectionManager.BranchConnectionString;
            string? payrollConnectionString = ConnectionManager.PayrollConnectionString;
            // Runs in the background, so the caller returns before any delete has completed. The
            // child rows in Salary_Details and SocialInsurance are removed before the Employees
            // row. The three statements are separate, so a failure partway leaves the later tables
            // unchanged.
            Task.Run(() =>
            {
                // Unlike SyncWithPayRoll, this method does not rethrow. By the time a delete
                // fails, the caller has already returned, so this catch is the only place the
                // exception is handled.
                try
                {
                    DapperDataLayer.Execute(payrollConnectionString, $"Delete from Salary_Details where EmployeeCode={entityCode}");
                    DapperDataLayer.Execute(payrollConnectionString, $"Delete from  SocialInsurance where EmployeeCode={entityCode}");
                    DapperDataLayer.Execute(payrollConnectionString, $"Delete from  Employees where EmployeeCode={entityCode}");
                    // Reached only after all three deletes succeed.
                    UpdateConfigParameter(connectionString);
                }
                catch (Exception ex)
                {
                    ReportSyncError(ex);
                }
            });

        }


    }
}
