/*
 * Handles reading, searching, saving and deleting employee records through a unit of work, with
 * AutoMapper converting between entities and DTOs. Save assigns a file number to models without a
 * code, recalculates social insurance from the salary bands, and writes each amount in words. It
 * then maps the model onto a new or loaded entity, sets the totals and commits. After the commit
 * it can sync the employee to the payroll database and store the image. LogData must be set before
 * Save or Remove, because both copy it onto the unit of work. Tax and insurance calculators and a
 * user-scoped employee list sit alongside.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using BLL.HR._IAppServices.Personal;
using DAL.HR;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.IRepositories;
using DAL.HR.Model;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Helper;
using DALTATO.Dapper;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Tafqit;
using Models.HR.Resource;
using Models.HR.BasicData.HumanResource;
using Models.HR.BasicData.Payroll;
using Models.HR.Personal;
using SharedKernel.Global;
using DALTATO.Exceptions;
using SyncWithPayRoll.HR;

namespace BLL.HR.AppServices.Personal
{
    public class EmployeeAppService : IEmployeeAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set by the caller. Save and Remove copy it onto the unit of work before committing.
        /// </summary>
        public LogData LogData { get; set; }

        /// <summary>
        /// Written as the resignation date on every save, new or edited. For new employees it is
        /// also returned on the model with its Hijri conversion.
        /// </summary>
        private static readonly DateTime _defaultFutureDate = new DateTime(2112, 12, 12);

        public EmployeeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Used by SetSerial to number new employees.
        /// </summary>
        public int GetNextFileNumber()
        {
            return _unitOfWork.EmployeeRepo.GetNextFileNumber();
        }

        public EmployeeGetByIdDto GetById(int id)
        {
            // Read from the payroll database on every call. Each salary band is matched to a basis
            // row by BandCode, and a band with no row gets a null Taxable and a default
            // OutOfTotal.
            var Basis = DapperDataLayer.Query<SalaryDetailCustomDto>(ApplicationContext.ConnectionManager.PayrollConnectionString,
                  "select BandCode,OutOfTotal,taxable from basis").ToList();
            
            var employee = _unitOfWork.EmployeeRepo.GetById(id);
            var result = _mapper.Map<EmployeeGetByIdDto>(employee);
            // Salary bands may be deleted only while the repository reports no closing-year net
            // results for this employee.
            result.CanDeleteBandSalary = !_unitOfWork.EmployeeRepo.CheckEmployeeHaveAnyInResultNetClosingYear(id);
            result.CustomSalaryDetails = employee.SalaryDetails.Select(p => new SalaryDetailCustomForEmpDto
            {
                BandCode = p.BandCode,
                Amount = p.Amount,
                Name = p.BandCodeNavigation.Name,
                Arabic_Name = p.BandCodeNavigation.Arabic_Name,
                Taxable = Basis.Where(b => b.BandCode == p.BandCode)?.FirstOrDefault()?.Taxable,
                Insurable = p.BandCodeNavigation.Insurable,
                EmployeeCode = p.EmployeeCode,
                SerialAuto = p.SerialAuto,
                CurrencyCode = p.CurrencyCode ?? 0,
                SalaryCurrencyCode = p.CurrencyCode ?? 0,
                CurrencyAmount = p.CurrencyAmount,
                OutOfTotal= Basis.Where(b => b.BandCode == p.BandCode).Select(b=>b.OutOfTotal).FirstOrDefault(),

            }).ToList();
            // GetImagePathUser builds the image path from code, guide and sex and returns it
            // through the out parameter.
            var path = string.Empty;
            HRCommonFunctions.GetImagePathUser(result.EmployeeCode.ToString(), result.EmployeeGuide, result.Sex, out path);
            result.UserImage = path;
            return result;
        }

        public PagingResult<EmployeeGridDto> GetAll(SearchEmployeeModel search)
        {
            // Only the mapped copy's paging request is used; the repository search receives the
            // original model.
            var _search = _mapper.Map<SearchEmployeeModel>(search);
            var employeesQuery = _unitOfWork.EmployeeRepo.GetEmployeeSearch(search);
            string path = string.Empty;
            // The language is read once per call. For an employee with code 15 named Ali, English
            // mode gives "15 - Ali", and Arabic mode builds the same form from Arabic_Name.
            bool isArabic = ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic;
            // Each lookup name becomes "code - name", or empty when its navigation is null. The
            // projection is applied before ToPagingResult, so only the requested page is
            // materialised.
            var employees = employeesQuery.Select(p => new EmployeeGridDto
            {
                EmployeeCode = p.EmployeeCode,
                EmployeeName = isArabic ?  p.EmployeeCode + " - " + p.Arabic_Name  : p.EmployeeCode + " - " + p.Name,
                ShortName = isArabic ? p.ShortNameAr : p.ShortName,
                SexName = p.Sex == null ? string.Empty : (p.Sex == false ? HRCommonRes.WomanLabel : HRCommonRes.ManLabel),
                BirthDate = p.BirthDate,
                PositionCode = p.PositionCode,
                IdNumber = p.IdNumber,
                Telephone = p.Telephone,
                Mobile = p.Mobile,
                EMail = p.EMail,
                EmployeeGuide = p.EmployeeGuide,
                HiringDate = p.HiringDate,
                ContractExpireDate = p.ContractExpireDate,
                Active = p.Active,
                Sex = p.Sex,
                DivisionName = isArabic ? (p.DivisionCodeNavigation != null ? p.DivisionCode + " - " + p.DivisionCodeNavigation.Arabic_Name : string.Empty) : (p.DivisionCodeNavigation != null ? p.DivisionCode + " - " + p.DivisionCodeNavigation.Name : string.Empty),
                DepartmentName = isArabic ? (p.DepartmentCodeNavigation != null ? p.DepartmentCode + " - " + p.DepartmentCodeNavigation.Arabic_Name : string.Empty) : (p.DepartmentCodeNavigation != null ? p.DepartmentCode + " - " + p.DepartmentCodeNavigation.Name : string.Empty),
                SectionName = isArabic ? (p.SectionCodeNavigation != null ? p.SectionCode + " - " + p.SectionCodeNavigation.Arabic_Name : string.Empty) : (p.SectionCodeNavigation != null ? p.SectionCode + " - " + p.SectionCodeNavigation.Name : string.Empty),
                PositionName = isArabic ? (p.PositionCodeNavigation != null ? p.PositionCode + " - " + p.PositionCodeNavigation.Arabic_Name : string.Empty) : (p.PositionCodeNavigation != null ? p.PositionCode + " - " + p.PositionCodeNavigation.Name : string.Empty),
                LocationName = isArabic ? (p.LocationCodeNavigation != null ? p.LocationCode + " - " + p.LocationCodeNavigation.Arabic_Name : string.Empty) : (p.LocationCodeNavigation != null ? p.LocationCode + " - " + p.LocationCodeNavigation.Name : string.Empty),
                LevelName = isArabic ? (p.LevelCodeNavigation != null ? p.LevelCode + " - " + p.LevelCodeNavigation.Arabic_Name : string.Empty) : (p.LevelCodeNavigation != null ? p.LevelCode + " - " + p.LevelCodeNavigation.Name : string.Empty),
                NationalityName = isArabic ? (p.NationalityCodeNavigation != null ? p.NationalityCode + " - " + p.NationalityCodeNavigation.Arabic_Name : string.Empty) : (p.NationalityCodeNavigation != null ? p.NationalityCode + " - " + p.NationalityCodeNavigation.Name : string.Empty),
                MaritalName = isArabic ? (p.MaritalStatusCodeNavigation != null ? p.MaritalCode + " - " + p.MaritalStatusCodeNavigation.Arabic_Name : string.Empty) : (p.MaritalStatusCodeNavigation != null ? p.MaritalCode + " - " + p.MaritalStatusCodeNavigation.Name : string.Empty),
                
            }).ToPagingResult(_search.PagingRequest);
            // Image paths are resolved after paging, so only the current page's items are
            // processed.
            foreach(var item in employees.Items)
            {
                HRCommonFunctions.GetImagePathUser(item.EmployeeCode.ToString(), item.EmployeeGuide, item.Sex, out path);
                item.UserImage = path;
            }
            return employees;
        }

        public List<EmployeeDto> GetAll()
        {
            var employees = _unitOfWork.EmployeeRepo.GetAll();
            // An empty result throws here, whereas GetList returns an empty list.
            if (employees == null || !employees.Any()) throw new CustomException(HRCommonRes.NotExistdata);

            return _mapper.Map<List<EmployeeDto>>(employees);
        }

        public List<EmployeeListDto> GetList()
        {
            // Sorted by FileNumber so the list follows file order.
            var employees = _unitOfWork.EmployeeRepo.GetAll().OrderBy(p => p.FileNumber);
            return _mapper.Map<List<EmployeeListDto>>(employees);
        }

        public int Save(EmployeeSaveDto model, int id = 0, string countryCode = "")
        {
            _unitOfWork.LogData = LogData;
            // A model without EmployeeCode receives the next file number before anything else
            // runs.
            ValidateBeforeSave(model);

            // Calculate the SocialInsurance from Insurance Code that take it from model
            model.SocialInsurance = CalculateSocialInsurance(new EmployeeSocialInsuranceCalcDto
            {
                InsuranceCode = model.InsuranceCode,
                SalaryDetails = model.SalaryDetails

            }, model.SocialInsurance);
          
            Employee employee;

            // Convert amount to arabicAmount and englishAmount
            if (model.SalaryDetails.Any())
            {
                // Mode 1 fills ArabicAmount and mode 2 fills EnglishAmount, and a null Amount is
                // converted as 0.
                foreach (var item in model.SalaryDetails)
                {
                    item.ArabicAmount = Tafqit.Convert((decimal)item.Amount.GetValueOrDefault(),1 ,countryCode);
                    item.EnglishAmount = Tafqit.Convert((decimal)item.Amount.GetValueOrDefault(),2,  countryCode);
                }
            }
            // An id of 0 means create; any other id edits the stored employee.
            if (id == 0)
            {
                employee = _mapper.Map<Employee>(model);

            }
            else
            {
                var dbEmployee = _unitOfWork.EmployeeRepo.GetById(id);
                // Maps the model onto the entity loaded from the repository, so its values
                // overwrite the loaded ones.
                employee = _mapper.Map(model, dbEmployee);


                //set Audit
                employee.Audit.ModifiedBy = model.Audit.ModifiedBy;
                employee.Audit.ModificationDate = model.Audit.ModificationDate;
                // A model without extension data clears the entity's extension record instead of
                // keeping the loaded one.
                if (model.EmployeesExtend == null)
                {
                    employee.EmployeesExtend = null;
                }
            }
            employee.ResignationDate = _defaultFutureDate;
            // EmployeeType is reset to 0 on every save.
            employee.EmployeeType = 0;

            if (model.SalaryDetails.Any())
            {
                // Bands 1 = 5000 and 2 = 1000 give TotalSalary 6000 and BasicSalary 5000. With no
                // band 1, BasicSalary is 0, and with no salary lines both keep their mapped
                // values.
                employee.TotalSalary = model.SalaryDetails.Select(x => x.Amount).Sum();
                employee.BasicSalary = model.SalaryDetails.Where(p => p.BandCode == 1).Select(x => x.Amount ?? 0).FirstOrDefault();
            }

            if (id == 0)
            {
                // A new GUID string identifies the employee, and later keys the stored image.
                var employeeGuide = Guid.NewGuid();
                employee.EmployeeGuide = employeeGuide.ToString();
                employee.New = true;
                employee.Active = 1;
                _unitOfWork.EmployeeRepo.Add(employee);
                // These values are copied back to the model so the caller sees what was assigned.
                model.EmployeeGuide = employee.EmployeeGuide;
                model.ResignationDate= _defaultFutureDate;
                model.ResignationDateHijri = SharedKernel.Global.Helper.DateUtilities.ConvertDateToHijri(_defaultFutureDate, 0);
                model.Active = 1;
                // For country "EG" the status stays null. Otherwise it takes the first status code
                // returned by GetHRStatus(1).
                model.HRStatusCode = ApplicationContext.AppConfiguration.CountryCode == "EG" ? null : HRCommonFunctions.GetHRStatus(1).Select(x=>x.HRStatusCode).FirstOrDefault();
            }
            else
            {
                // On edit the key is forced to the route id, whatever the model carried.
                employee.EmployeeCode = id;
                _unitOfWork.EmployeeRepo.Edit(employee);
            }

            // EmployeeCode is copied to the model only after Commit, once the save has run.
            var result = _unitOfWork.Commit();
            model.EmployeeCode = employee.EmployeeCode;

            // Payroll sync runs after the HR commit, with true passed for a newly created
            // employee.
            if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            {
                SyncEmployeeWithPayRoll.SyncWithPayRoll(employee, id == 0);
            }
            var hrCommonFunctions = new HRCommonFunctions();
            // The image key prefers the GUID and falls back to the code. The image is saved only
            // when both key and image are present.
            var key = !string.IsNullOrEmpty(model.EmployeeGuide) ? model.EmployeeGuide : model.EmployeeCode?.ToString();
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(model.UserImage))
            {
                hrCommonFunctions.SaveUserImage(model.UserImage ?? string.Empty, key);
            }

            return result;
        }

        public SocialInsuranceDto CalculateSocialInsurance(EmployeeSocialInsuranceCalcDto model, SocialInsuranceDto socialInsuranceDto = null)
        {
            // A null InsuranceCode looks up id 0.
            var insuranceType = _unitOfWork.InsuranceTypeRepository.GetById(model.InsuranceCode ?? 0);

            var bandCodes = model.SalaryDetails.Select(p => p.BandCode).ToList();
            var basisData = _unitOfWork.BasisRepository.GetByIds(bandCodes, "BandCode");

            // A band is insurable when its basis Insurable flag is "B", compared
            // case-insensitively.
            var basisInsurable = basisData.Where(p => p.Insurable?.ToUpper() == "B").ToList();

            var basisInsuranceBasicSalary = basisInsurable.Where(p => p.InsuranceBasicSalary == true).ToList();

            // Adds up the amounts of insurable bands. The next sum covers only the bands flagged
            // for insurance basic salary.
            var total = model.SalaryDetails.Where(p => basisInsurable.Any(b => b.BandCode == p.BandCode)).Sum(p => p.Amount);

            var totalForInsuranceBasicSalary = model.SalaryDetails.Where(p => basisInsuranceBasicSalary.Any(b => b.BandCode == p.BandCode)).Sum(p => p.Amount);

            // Calculate basic amount for insurance employee and company by percentages and exemption

            double? employeeExemtionAmount = total * (insuranceType.PercentOfSC ?? 0);


            // The exemption amount above uses the total before this reduction. With PercentOfPool
            // set, the total is scaled by it as a percent. Otherwise ExemptionPercentage
            // multiplies directly, or, if that is null too, the total is capped at
            // MaximumExemption. Example: 8000 with PercentOfPool 75 becomes 6000.
            if (insuranceType.PercentOfPool != null)
            {
                total = (total * insuranceType.PercentOfPool) / 100;
            }
            else
            {
                // This case handles the exemption percentage only
                // If PercentOfPool is null it means full insurable and only exemption

                //Calculate the employee exemption percentage
                if (insuranceType.ExemptionPercentage != null)
                {
                    total = total * insuranceType.ExemptionPercentage;
                }
                else
                {
                    // apply maximum exemption if ExemptionPercentage is null
                    total = total > insuranceType.MaximumExemption ? (double)insuranceType.MaximumExemption : total;
                }
            }

            // With a total of 8000, PercentOfSC 0.1 and PercentOfPool 75, the exemption is 800 and
            // the reduced total 6000, so BE is 6800.
            var BE = total + employeeExemtionAmount;

            // A maximum caps the basic-salary total when set. The minimum floor applies only when
            // no maximum exists.
            if (insuranceType.MaximumInsuranceBasicSalary != null)
            {
                totalForInsuranceBasicSalary = totalForInsuranceBasicSalary > insuranceType.MaximumInsuranceBasicSalary ? insuranceType.MaximumInsuranceBasicSalary : totalForInsuranceBasicSalary;
            }
            else
            {
                if (insuranceType.MinimumInsuranceBasicSalary != null)
                {
                    totalForInsuranceBasicSalary = totalForInsuranceBasicSalary < insuranceType.MinimumInsuranceBasicSalary ? insuranceType.MinimumInsuranceBasicSalary : totalForInsuranceBasicSalary;
                }
            }

            // BMAX caps the basic, and a null BMAX leaves BE unchanged. Example: BE 6800 with BMAX
            // 6000 gives 6000.
            var basic = BE > (insuranceType.BMAX ?? BE) ? insuranceType.BMAX : BE;

            // Employee and company shares are the basic times the BE and BC rates, with null rates
            // counting as 0. Health is 1% of the insurance basic salary.
            var result = new SocialInsuranceDto
            {

                MaxBasic           = basic,
                BasicEmployeeShare = basic * (insuranceType.BE ?? 0),
                BasicCompanyShare  = basic * (insuranceType.BC ?? 0),
                InsuranceBasicSalary = totalForInsuranceBasicSalary,
                Health = totalForInsuranceBasicSalary * 0.01
            };
            // Carries insurer code, insurance date and subscriber number over from the passed DTO,
            // so recalculating during Save keeps them.
            if(socialInsuranceDto != null)
            {
                result.InsurerCode = socialInsuranceDto?.InsurerCode;
                result.InsuranceDate = socialInsuranceDto?.InsuranceDate;
                result.SubscriberNumber = socialInsuranceDto?.SubscriberNumber;
            }

            return result;
        }

        /// <summary>
        /// Only fills in a file number when the model has no employee code.
        /// </summary>
        private void ValidateBeforeSave(EmployeeSaveDto model)
        {
            if (!model.EmployeeCode.HasValue)
            {
                SetSerial(model);
            }
        }

        private void SetSerial(EmployeeSaveDto model)
        {
            var serial = GetNextFileNumber();
            model.FileNumber = serial;
        }

        /// <summary>
        /// Throws when the employee does not exist. The HR delete is committed before payroll is
        /// asked to delete the same id.
        /// </summary>
        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var employee = _unitOfWork.EmployeeRepo.GetById(id);
            if (employee == null) throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.EmployeeRepo.Remove(employee);

            var result = _unitOfWork.Commit();
            // sync to payroll
            if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            {
                SyncEmployeeWithPayRoll.SyncDeleteEmployee(id);
            }
            return result;
        }

        /// <summary>
        /// Every salary line of every employee.
        /// </summary>
        public List<SalaryDetailGridDto> GetSalaryDetails()
        {
            // Loads the salary lines of all employees into memory before mapping.
            var salaryDetails = _unitOfWork.EmployeeRepo.GetAllQueryable().SelectMany(p => p.SalaryDetails).ToList();
            return _mapper.Map<List<SalaryDetailGridDto>>(salaryDetails);
        }

        /// <summary>
        /// The value from CalcMonthlyTaxes is divided by 12 before returning.
        /// </summary>
        public double CalcMonthlyTax(double amount)
        {
            var taxCalculator = new TaxCalculationProcess(amount);
            return taxCalculator.CalcMonthlyTaxes() / 12;
        }

        public SocialInsuranceDto CalcMonthlyInsurance(byte insuranceCode, double insurableAmount)
        {
            var insuranceType = _unitOfWork.InsuranceTypeRepository.GetById(insuranceCode);

            // Clamps the amount between MinimumBasic and BMAX, and a null bound compares false so
            // it is skipped. With minimum 1000 and BMAX 9000, 500 gives 1000, 12000 gives 9000 and
            // 4000 stays 4000. Rates are not defaulted here, so a null BE or BC yields a null
            // share.
            var basic = insuranceType.MinimumBasic > insurableAmount
                ? insuranceType.MinimumBasic ?? insurableAmount
                : (insuranceType.BMAX < insurableAmount ? insuranceType.BMAX ?? insurableAmount : insurableAmount);

            var result = new SocialInsuranceDto
            {
                MaxBasic = basic,
                BasicEmployeeShare = basic * insuranceType.BE,
                BasicCompanyShare = basic * insuranceType.BC
            };

            return result;
        }


        public List<EmployeeListDto> GetEmployeesBySectionAndFilter(byte locationCode, string sectionCode, int userCode, string filter = "")
        {
            // Collects the employee codes assigned to this security user. The query below also
            // keeps employees this user created.
            var secUserEmployees = _unitOfWork.SecurityUserEmployeeRepo.GetAllAsQueryable()
                .Where(p => p.SecurityUserCode == userCode)
                .Select(p => p.EmployeeCode)
                .ToHashSet();
            // When the "LocationManadatory" setting is true, results are limited to the given
            // location. Otherwise any employee with a location is kept.
            var settingLocationIsManadatory = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("LocationManadatory"));
            var query = _unitOfWork.EmployeeRepo.GetAllQueryable().Where(p => secUserEmployees.Contains(p.EmployeeCode) || p.Audit.CreatedBy == userCode);
            if (settingLocationIsManadatory)
            {
                query = query.Where(p => p.LocationCode == locationCode);
            }
            else
            {
                query = query.Where(p => p.LocationCode != null);
            }
            if (!string.IsNullOrEmpty(sectionCode))
            {
                query = query.Where(p => p.SectionCode == sectionCode);
            }
            // Matches the filter case-insensitively against "code - name" in either language, so
            // "12 - a" finds employee 12 named Ali.
            if (!string.IsNullOrEmpty(filter))
            {
                string lowerFilter = filter.ToLower();
                query = query.Where(p => (p.EmployeeCode + " - " + p.Name).ToLower().Contains(lowerFilter)
                || (p.EmployeeCode + " - " + p.Arabic_Name).ToLower().Contains(lowerFilter)
                );
            }
            // Both names are returned prefixed with the employee code, in the same form the filter
            // matches.
            var result = query.Select(s => new EmployeeListDto
            {
                EmployeeCode = s.EmployeeCode,
                Name = s.EmployeeCode + " - " + s.Name,
                Arabic_Name = s.EmployeeCode + " - " + s.Arabic_Name
            })
                .ToList();
            return result;

         
        }
    }
}
