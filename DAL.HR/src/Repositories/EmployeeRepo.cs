/*
 * Employee records and their extension record, social insurance record and salary lines are stored
 * and read here through one EF Core context, which this class disposes. The write methods only
 * stage changes in the context, because no method here calls SaveChanges. Edit loads a tracked
 * copy of the employee with its related rows and copies the incoming values onto it, keeping the
 * original creation audit. It then merges salary lines by band and deletes stored lines the input
 * no longer holds. Reads are untracked, and the search returns a deferred query built either from
 * field filters or from a free-text match. The helpers check file-number use, derive the next file
 * number, and query a year-named result table through Dapper outside EF.
 */
using DALTATO.ExtensionMethods;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Entities;
using SharedKernel.HR;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.IRepositories.Personal;
using DAL.HR.Model;
using DALTATO.Dapper;

namespace DAL.HR.Repositories
{
    public class EmployeeRepo : IEmployeeRepo<Employee>, IDisposable
    {
        /// <summary>
        /// Set to null on disposal, so any call made after Dispose fails on a null reference.
        /// </summary>
        private HRContext _context;
        public EmployeeRepo(HRContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The context is disposed here even though it came in through the constructor, so this
        /// repository owns it. A second call returns early because the field is already null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            if (_context == null)
                return;
            _context.Dispose();
            _context = null!;
        }

        #region Entity CRUD Methods...
        /// <summary>
        /// The related rows are registered with their own sets before the employee itself. An
        /// employee whose SalaryDetails list is empty adds no salary lines.
        /// </summary>
        public void Add(Employee entity)
        {
            if (entity.EmployeesExtend != null)
                _context.EmployeesExtends.Add(entity.EmployeesExtend);
            if (entity.SocialInsurance != null)
                _context.SocialInsurances.Add(entity.SocialInsurance);
            if (entity.SalaryDetails.Count > 0)
                _context.SalaryDetails.AddRange(entity.SalaryDetails);
            _context.Employees.Add(entity);

        }

        /// <summary>
        /// Works on a tracked copy loaded by EmployeeCode, not on the incoming object, so only
        /// values that differ from the stored ones become pending updates. A missing code throws
        /// before anything changes.
        /// </summary>
        public void Edit(Employee entity)
        {
            var p = _context.Employees
                .Include(e => e.EmployeesExtend)
                .Include(e => e.SocialInsurance)
                .Include(e => e.SalaryDetails)
                .Include(e => e.Audit)
                .FirstOrDefault(e => e.EmployeeCode == entity.EmployeeCode);
            if (p == null)
                throw new Exception("Employee not found");

            // The incoming audit is overwritten with the stored creator and creation date, so the
            // audit copy below keeps them. The caller's object is changed as a side effect.
            entity.Audit.CreatedBy = p.Audit.CreatedBy;
            entity.Audit.CreationDate = p.Audit.CreationDate;
            // SetValues copies scalar properties only, so the related rows need the separate
            // handling that follows.
            _context.Entry(p).CurrentValues.SetValues(entity);
            _context.Entry(p.Audit).CurrentValues.SetValues(entity.Audit);

            // An incoming extension record is applied only when a stored one exists. If the
            // employee has none, the incoming record is ignored here.
            if (entity.EmployeesExtend != null)
                if (p.EmployeesExtend != null)
                _context.Entry(p.EmployeesExtend).CurrentValues.SetValues(entity.EmployeesExtend);

            // With no stored insurance record, the incoming one is hung on the tracked employee as
            // it is. Otherwise the stored record's fields are overwritten one by one.
            if (entity.SocialInsurance != null)
                if (p.SocialInsurance == null)
                    p.SocialInsurance = entity.SocialInsurance;
                else
                UpdateSocialInsurance(p.SocialInsurance!, entity.SocialInsurance);

            #region Salary Details...
            if (entity.SalaryDetails != null)
            {
                foreach (var salaryDetail in entity.SalaryDetails!)
                {
                    // Lines are matched by band, not by key. Two incoming lines with the same band
                    // both land on the same stored line, and the later one's values win.
                    var dbSalaryDetail = p.SalaryDetails.FirstOrDefault(x => x.EmployeeCode == entity.EmployeeCode
                                                                             && x.BandCode == salaryDetail.BandCode);
                    if (dbSalaryDetail != null)
                    {
                        // The incoming line takes the stored line's key and employee, so SetValues
                        // below leaves them as they are and the removal further down keeps the line.
                        salaryDetail.SerialAuto = dbSalaryDetail.SerialAuto;
                        salaryDetail.EmployeeCode = p.EmployeeCode;
                        dbSalaryDetail.Amount = salaryDetail.Amount;
                        dbSalaryDetail.ArabicAmount = salaryDetail.ArabicAmount;
                        dbSalaryDetail.EnglishAmount = salaryDetail.EnglishAmount;
                        dbSalaryDetail.BandCode = salaryDetail.BandCode;

                        dbSalaryDetail.CurrencyCode = (salaryDetail.CurrencyAmount > 0 && salaryDetail.CurrencyAmount != null) ? salaryDetail.CurrencyCode : null;
                        dbSalaryDetail.CurrencyAmount = salaryDetail.CurrencyAmount;
                        // SetValues copies every matching property from the incoming line,
                        // including the fields assigned just above.
                        _context.Entry(dbSalaryDetail).CurrentValues.SetValues(salaryDetail);
                        // The key of the stored line is kept out of the update.
                        _context.Entry(dbSalaryDetail).Property(x => x.SerialAuto).IsModified = false;
                    }
                    else
                    {
                        // A line with no stored match gets the employee's code and joins the
                        // tracked collection, so it is inserted on save.
                        salaryDetail.EmployeeCode = p.EmployeeCode;
                        p.SalaryDetails.Add(salaryDetail);
                    }
                }

                // A matched line carries its incoming line's key and a line just added is one of
                // the incoming objects, so both find themselves here. An empty incoming list
                // removes every stored line. A null list leaves all stored lines untouched.
                var lstSDToRemove = p.SalaryDetails.Where(x => !entity.SalaryDetails!.Any(s => s.SerialAuto == x.SerialAuto)).ToList();
                if (lstSDToRemove.Any())
                    _context.SalaryDetails.RemoveRange(lstSDToRemove);
            }
            #endregion
        }

        /// <summary>
        /// Updates the employee's own columns and audit only. The extension, insurance and salary
        /// rows are left as they are, which is why only Audit is loaded.
        /// </summary>
        public void UpdateEmployee(Employee entity)
        {
            var p = _context.Employees.FirstOrDefault(e => e.EmployeeCode == entity.EmployeeCode)
                ?? throw new Exception("Employee not found");
            
            // Audit is loaded explicitly because the query above includes no related rows, and the
            // next lines read from it.
            _context.Entry(p!).Reference(p => p.Audit).Load();
            
            entity.Audit.CreatedBy = p!.Audit.CreatedBy;
            entity.Audit.CreationDate = p.Audit.CreationDate;
            
            _context.Entry(p).CurrentValues.SetValues(entity);
            _context.Entry(p.Audit).CurrentValues.SetValues(entity.Audit);
        }

        /// <summary>
        /// Untracked, so changes made to the returned objects are not saved. Edit loads its own
        /// tracked copy for that reason.
        /// </summary>
        public List<Employee> GetAll()
        {
            return _context.Employees
                .AsNoTracking()
                .ToList();
        }

        /// <summary>
        /// The query is deferred, so callers can add filters or paging before it runs against the
        /// database.
        /// </summary>
        public IQueryable<Employee> GetAllQueryable()
        {
            return _context.Employees
                .AsNoTracking()
                .AsQueryable();
        }

        public Employee GetById(int id)
        {
            // Returns null when no employee has this code. The related rows come with it.
            return _context.Employees
                .AsNoTracking()
                .Include(e => e.EmployeesExtend)
                .Include(e => e.SocialInsurance)
                .Include(e => e.SalaryDetails).ThenInclude(s => s.BandCodeNavigation)
                .FirstOrDefault(p => p.EmployeeCode == id)!;
        }
        /// <summary>
        /// Contains turns into a set-membership test in the query. An empty list returns no
        /// employees.
        /// </summary>
        public List<Employee> GetByIds(List<int> ids)
        {
            return _context.Employees.AsNoTracking().Where(p => ids.Contains(p.EmployeeCode)).ToList();
        }

        /// <summary>
        /// The related rows are marked for deletion together with the employee. The object must
        /// carry its SalaryDetails list, since RemoveRange takes it directly.
        /// </summary>
        public void Remove(Employee entity)
        {
            if (entity.EmployeesExtend != null)
                _context.EmployeesExtends.Remove(entity.EmployeesExtend);

            if (entity.SocialInsurance != null)
            _context.SocialInsurances.Remove(entity.SocialInsurance!);
            _context.SalaryDetails.RemoveRange(entity.SalaryDetails);
            _context.Employees.Remove(entity);
        }
        #endregion

        #region Employee Search...
        /// <summary>
        /// Field search and quick search exclude each other. A quick search with empty text returns
        /// every employee unfiltered. Each WhereIf gets, as its condition, whether that search
        /// field is filled.
        /// </summary>
        public IQueryable<Employee> GetEmployeeSearch(SearchEmployeeModel search)
        {
            var lstEntities = _context.Employees.AsNoTracking().AsQueryable();

            if (!search.IsQuickSearch)
                lstEntities = lstEntities.WhereIf(search.SrchEmployeeCode != null, p => p.EmployeeCode == search.SrchEmployeeCode)
                    .WhereIf(!string.IsNullOrEmpty(search.SrchDepartmentCode), p => p.DepartmentCode == search.SrchDepartmentCode)
                    .WhereIf(!string.IsNullOrEmpty(search.SrchSectionCode), p => p.SectionCode == search.SrchSectionCode)
                    .WhereIf(!string.IsNullOrEmpty(search.SrchDivisionCode), p => p.DivisionCode == search.SrchDivisionCode)
                    .AsQueryable();
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                lstEntities = ApplyQuickSearch(search, lstEntities);


            return lstEntities;
        }
        /// <summary>
        /// One text is matched against the employee's codes, both name columns, and the names of
        /// its location, section, department and level records. Numeric codes are compared as text,
        /// so the text 4 matches employee codes 4, 14 and 40.
        /// </summary>
        private static IQueryable<Employee> ApplyQuickSearch(SearchEmployeeModel search, IQueryable<Employee> lstEntities)
        {
            // Kept as a guard for callers other than GetEmployeeSearch, which already checks the
            // text.
            if (string.IsNullOrEmpty(search.SrchQuickSearch))
                return lstEntities;

            var srchQuickSearch = search.SrchQuickSearch;
            lstEntities = lstEntities.Where(p => p.SectionCode.Contains(srchQuickSearch) ||
                                                 p.EmployeeCode.ToString().Contains(srchQuickSearch) ||
                                                 p.DepartmentCode.Contains(srchQuickSearch) ||
                                                 p.LocationCode.ToString().Contains(srchQuickSearch) ||
                                                 p.LevelCode.ToString().Contains(srchQuickSearch) ||
                                                 p.Arabic_Name.Contains(srchQuickSearch) ||
                                                 p.Name.Contains(srchQuickSearch) ||
                                                 p.LocationCodeNavigation.Name.Contains(srchQuickSearch) ||
                                                 p.LocationCodeNavigation.Arabic_Name.Contains(srchQuickSearch) ||
                                                 p.SectionCodeNavigation.Name.Contains(srchQuickSearch) ||
                                                 p.SectionCodeNavigation.Arabic_Name.Contains(srchQuickSearch) ||
                                                 p.DepartmentCodeNavigation.Name.Contains(srchQuickSearch) ||
                                                 p.DepartmentCodeNavigation.Arabic_Name.Contains(srchQuickSearch) ||
                                                 p.LevelCodeNavigation.Name.Contains(srchQuickSearch) ||
                                                 p.LevelCodeNavigation.Arabic_Name.Contains(srchQuickSearch));

            return lstEntities;
        }
        #endregion

        #region Helper Methodss...
        /// <summary>
        /// With an employee code given, that employee is left out, so editing an employee does not
        /// collide with its own file number. Example: if file number 12 belongs only to employee
        /// 40, the call with 12 and 40 returns false, while the call with 12 and null returns true.
        /// </summary>
        public bool CheckSerialNoExist(int fileNumber, int? employeeCode)
        {
            return _context.Employees.AsNoTracking().Any(p => p.FileNumber == fileNumber && (employeeCode == null || p.EmployeeCode != employeeCode));
        }
        public int GetNextFileNumber()
        {
            // Every file number is loaded into memory and reduced there by GetMaxOfCollection, so
            // the cost grows with the number of employees.
            var max = _context.Employees.Select(p => p.FileNumber).ToList().GetMaxOfCollection();
            return max + 1;
        }
        /// <summary>
        /// Copies the listed fields onto the tracked stored record, so each changed field becomes a
        /// pending update. The key and any field not listed keep their stored values.
        /// </summary>
        private void UpdateSocialInsurance(SocialInsurance dbSI, SocialInsurance newSI)
        {
            if (newSI == null)
                return;

            dbSI.BasicEmployeeShare = newSI.BasicEmployeeShare;
            dbSI.BasicCompanyShare = newSI.BasicCompanyShare;
            dbSI.VariableEmployeeShare = newSI.VariableEmployeeShare;
            dbSI.VariableCompanyShare = newSI.VariableCompanyShare;
            dbSI.MaxBasic = newSI.MaxBasic;
            dbSI.MaxVariable = newSI.MaxVariable;
            dbSI.InsuranceDate = newSI.InsuranceDate;
            dbSI.InsuranceDateHijri = newSI.InsuranceDateHijri;
            dbSI.Pension = newSI.Pension;
            dbSI.Saving = newSI.Saving;
            dbSI.Medical = newSI.Medical;
            dbSI.CPension = newSI.CPension;
            dbSI.CSaving = newSI.CSaving;
            dbSI.CMedical = newSI.CMedical;
            dbSI.CUEFund = newSI.CUEFund;
            dbSI.CWMComp = newSI.CWMComp;
            dbSI.CAccident = newSI.CAccident;
            dbSI.CUEContr = newSI.CUEContr;
            dbSI.MedicalBasicEmployeeAmount = newSI.MedicalBasicEmployeeAmount;
            dbSI.MedicalBasicCompanyAmount = newSI.MedicalBasicCompanyAmount;
            dbSI.MedicalVariableEmployeeAmount = newSI.MedicalVariableEmployeeAmount;
            dbSI.MedicalVariableCompanyAmount = newSI.MedicalVariableCompanyAmount;
            dbSI.SocialInsuranceComment = newSI.SocialInsuranceComment;
            dbSI.MaxBasicAcc = newSI.MaxBasicAcc;
            dbSI.MaxVariableAcc = newSI.MaxVariableAcc;
            dbSI.SocialInsuranceLastChangeDate = newSI.SocialInsuranceLastChangeDate;
            dbSI.InsuranceSeparationDate = newSI.InsuranceSeparationDate;
            dbSI.InsuranceSeparationDateHijri = newSI.InsuranceSeparationDateHijri;
            dbSI.InsurerCode = newSI.InsurerCode;
            dbSI.HireFormNumber = newSI.HireFormNumber;
            dbSI.HireFormDate = newSI.HireFormDate;
            dbSI.HireFormDateHijri = newSI.HireFormDateHijri;
            dbSI.TerminatedFormNumber = newSI.TerminatedFormNumber;
            dbSI.TerminatedFormDate = newSI.TerminatedFormDate;
            dbSI.TerminatedFormDateHijri = newSI.TerminatedFormDateHijri;
            dbSI.SupportEmployee = newSI.SupportEmployee;
            dbSI.SupportCompany = newSI.SupportCompany;
            dbSI.PensionEmployee = newSI.PensionEmployee;
            dbSI.PensionCompany = newSI.PensionCompany;
            dbSI.RiskEmployee = newSI.RiskEmployee;
            dbSI.RiskCompany = newSI.RiskCompany;
            dbSI.SubscriberNumber = newSI.SubscriberNumber;
        }

        /// <summary>
        /// Untracked and deferred. An employee with no salary lines yields an empty query.
        /// </summary>
        public IQueryable<SalaryDetail> GetSalaryDetails(int employeeCode)
        {
            return _context.SalaryDetails.AsNoTracking().Where(p => p.EmployeeCode == employeeCode).AsQueryable();
        }
        public bool CheckEmployeeHaveAnyInResultNetClosingYear(int employeeCode)
        {
            // The latest closing year is taken from Closings and picks the table, which is named
            // ResultNet followed by that year.
            var closingYear = _context.Closings.AsNoTracking().Select(p => p.Pyear).Max();
            // Runs through Dapper on the branch connection string rather than through the EF
            // context, so it sees only committed data, not changes pending in this context.
            var result = DapperDataLayer.Query<bool>(ConnectionManager.BranchConnectionString,
                $"SELECT EmployeeCode from dbo.ResultNet{closingYear} where EmployeeCode={employeeCode}", null);


            // True when the year's table holds at least one row for the employee.
            return result.Any();
        }

        #endregion
    }
}
