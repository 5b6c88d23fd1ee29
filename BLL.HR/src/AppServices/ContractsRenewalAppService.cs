/*
 * Records employee contract renewals and keeps each employee's current contract in step with the
 * latest renewal. Reads go through the unit of work's renewal repository and are projected into
 * grid rows. Names and contract titles in those rows follow the current application language, and
 * searches only return employees the requesting user may see. Save checks the dates, copies the
 * employee's existing contract in as the "old" side on insert, writes the renewal, overwrites the
 * employee's contract fields with the "new" side and commits both together. Serial numbers come
 * from a separate Dapper query on a connection chosen by a config parameter.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using Dapper;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using SharedKernel.Global.Helper;

namespace BLL.HR.AppServices
{
    public class ContractsRenewalAppService : IContractsRenewalAppService, ILogData
    {
        #region Properties

        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Copied onto the unit of work at the start of Remove, Save and SaveDocumentationDone, so
        /// it must be set before any of those writes.
        /// </summary>
        public LogData LogData { get; set; }

        #endregion Properties

        #region Constructor

        public ContractsRenewalAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion Constructor

        #region Methods     

        public IList<ContractsRenewalGridDto> GetAll()
        {
            // Maps every renewal with AutoMapper, with no privilege filter and no paging.
            var ContractsRenewalDB = _unitOfWork.ContractsRenewalRepository.GetAllQueryable();
            var result = _mapper.ProjectTo<ContractsRenewalGridDto>(ContractsRenewalDB).ToList();
            return result;
        }

        public PagingResult<ContractsRenewalGridDto> GetAllSearch(ContractsRenewalSearchDto search)
        {
            // Active employees the user's privileges allow, back-dated ones included; a missing
            // SrchUserId is passed as 0. This Contains filter stays under both search branches
            // below.
            var employeeCodes = HRCommonFunctions.GetActiveEmployeeByUserPrivilege(search.SrchUserId.GetValueOrDefault(), shwBackDateEmployee: true);
            var ContractsRenewalQuper = _unitOfWork.ContractsRenewalRepository
                .GetAllQueryable().Where(x => employeeCodes.Contains(x.EmployeeCode));

            // Quick search and field filters exclude each other: when quick text is present, the
            // individual criteria are ignored. Matching is substring-based over names in both
            // languages and over codes as text, so "12" matches employee 112 or contract 1203. The
            // inner WhereIf repeats the outer test, so in this branch it always applies.
            if (search.IsQuickSearch && !(string.IsNullOrEmpty(search.SrchQuickSearch)))
            {
                ContractsRenewalQuper = ContractsRenewalQuper.WhereIf(search.IsQuickSearch && !(string.IsNullOrEmpty(search.SrchQuickSearch)), p =>
                    p.EmployeeCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch) ||
                    p.EmployeeCodeNavigation.Name.Contains(search.SrchQuickSearch) ||
                    p.EmployeeCode.ToString().Contains(search.SrchQuickSearch) ||
                    p.ContractCodeNewNavigation.Arabic_Name.Contains(search.SrchQuickSearch) ||
                    p.ContractCodeNewNavigation.Name.Contains(search.SrchQuickSearch) ||
                    p.ContractCodeNew.ToString().Contains(search.SrchQuickSearch) ||
                    p.ContractCodeOldNavigation.Arabic_Name.Contains(search.SrchQuickSearch) ||
                    p.ContractCodeOldNavigation.Name.Contains(search.SrchQuickSearch) ||
                    p.ContractCodeOld.ToString().Contains(search.SrchQuickSearch)
                );
            }
            else
            {
                // Each WhereIf adds its predicate only when that criterion has a value.
                // SrchGetDocumentationDone of 0 keeps undocumented renewals, and any other value
                // keeps documented ones.
                ContractsRenewalQuper = ContractsRenewalQuper
                     .WhereIf(
                         search.ShrEmployeeCode.HasValue,
                         p => p.EmployeeCode == search.ShrEmployeeCode
                     ).WhereIf(
                         search.SrcContractOldCode.HasValue,
                         p => p.ContractCodeOld == search.SrcContractOldCode
                     ).WhereIf(
                         search.SrcContractNewCode.HasValue,
                         p => p.ContractCodeNew == search.SrcContractNewCode
                     ).WhereIf(
                         (search.SrchGetDocumentationDone.HasValue),
                         p => search.SrchGetDocumentationDone.Value == 0 ? p.DocumentationDone == false : p.DocumentationDone == true
                         );
            }
            // PositionCode becomes "code-name", or empty when the employee has no position.
            // RenewalDate is yyyy-MM-dd, or empty when null. Paging is applied last, to the
            // filtered and projected query.
            return ContractsRenewalQuper.Select(p => new ContractsRenewalGridDto
            {
                EmployeeCode = ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? string.Format("{0}", p.EmployeeCodeNavigation.Arabic_Name)
            : string.Format("{0}", p.EmployeeCodeNavigation.Name),
                PositionCode = (p.EmployeeCodeNavigation.PositionCodeNavigation != null) ?
            ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? string.Format("{0}-{1}", p.EmployeeCodeNavigation.PositionCode, p.EmployeeCodeNavigation.PositionCodeNavigation.Arabic_Name)
            : string.Format("{0}-{1}", p.EmployeeCodeNavigation.PositionCode, p.EmployeeCodeNavigation.PositionCodeNavigation.Name)
                : string.Empty,
                ContractsRenewalCode = p.ContractsRenewalCode,
                HiringDate = HRCommonFunctions.FormatDate(p.EmployeeCodeNavigation.HiringDate, p.EmployeeCodeNavigation.HiringDateHijri),
                Serial = p.Serial,
                DocumentationDone = p.DocumentationDone,
                RenewalDate = p.RenewalDate != null ? p.RenewalDate.Value.ToString("yyyy-MM-dd") : string.Empty,
                ContractDateOld = HRCommonFunctions.FormatDate(p.ContractDateOld, p.ContractDateOldHijri),
                ContractDateNew = HRCommonFunctions.FormatDate(p.ContractDateNew, p.ContractDateNewHijri),
                ContractExpireDateNew = HRCommonFunctions.FormatDate(p.ContractExpireDateNew, p.ContractExpireDateNewHijri),
                ContractExpireDateOld = HRCommonFunctions.FormatDate(p.ContractExpireDateOld, p.ContractExpireDateOldHijri),
                ContractCodeOld = p.ContractCodeOldNavigation != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? string.Format(" {0}", p.ContractCodeOldNavigation.Arabic_Name) : string.Format(" {0}", p.ContractCodeOldNavigation.Name)) : string.Empty,
                ContractCodeNew = p.ContractCodeNewNavigation != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? string.Format(" {0}", p.ContractCodeNewNavigation.Arabic_Name) : string.Format(" {0}", p.ContractCodeNewNavigation.Name)) : string.Empty
            }).ToPagingResult(search.PagingRequest);
        }

        /// <summary>
        /// A missing id raises CustomException instead of returning null.
        /// </summary>
        public ContractsRenewalSaveDto GetById(int id)
        {
            var cust = _unitOfWork.ContractsRenewalRepository.GetById(id);
            if (cust != null)
            {
                var result = _mapper.Map<ContractsRenewalSaveDto>(cust);
                return result;
            }
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // A missing id throws before anything is removed; the result is whatever Commit
            // returns.
            var ContractsRenewal = _unitOfWork.ContractsRenewalRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.ContractsRenewalRepository.Remove(ContractsRenewal);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// A null id inserts a new renewal; otherwise the renewal with that code is edited.
        /// </summary>
        public int Save(ContractsRenewalSaveDto model, int? id = null)
        {
            _unitOfWork.LogData = LogData;
            // Expiry must fall strictly after the start, so a contract that starts and expires on
            // the same day is rejected. This check applies on both insert and edit.
            if (model.ContractExpireDateNew <= model.ContractDateNew)
            {
                throw new CustomException(ValidatorRes.NewContractExpiryAfterStartMsg);
            }

            // The employee is read from the repository query so that its contract fields can be
            // changed below and saved by the same Commit.
            var employee = _unitOfWork.EmployeeRepo.GetAllQueryable().FirstOrDefault(x => x.EmployeeCode == model.EmployeeCode)
                ?? throw new CustomException(ValidatorRes.EmployeeNotFoundMsg);

            var ContractsRenewal = _mapper.Map<DAL.HR.Entities.ContractsRenewal>(model);
            if (id == null)
            {
                // Applies only on insert: the new start must be later than the employee's current
                // expiry. When the employee has no expiry, the lifted comparison with null is
                // false and the check passes.
                if (model.ContractDateNew <= employee.ContractExpireDate)
                {
                    throw new CustomException(ValidatorRes.NewContractStartAfterOldExpiryMsg);
                }
                // The old side is taken from the employee before the employee is overwritten
                // below, so this must stay ahead of that update. Missing values become defaults
                // (code 0, DateTime.MinValue), and Hijri strings are computed from the Gregorian
                // dates when the employee has none stored.
                ContractsRenewal.Serial = GetNextSerial();
                ContractsRenewal.ContractCodeOld = employee.ContractCode.GetValueOrDefault();
                ContractsRenewal.ContractDateOld = employee.ContractDate.GetValueOrDefault();
                ContractsRenewal.ContractDateOldHijri = employee.ContractDateHijri ?? DateUtilities.ConvertDateToHijri(employee.ContractDate.GetValueOrDefault(), (byte)0);
                ContractsRenewal.ContractExpireDateOld = employee.ContractExpireDate.GetValueOrDefault();
                ContractsRenewal.ContractExpireDateOldHijri = employee.ContractExpireDateHijri ?? DateUtilities.ConvertDateToHijri(employee.ContractExpireDate.GetValueOrDefault(), (byte)0);

                _unitOfWork.ContractsRenewalRepository.Add(ContractsRenewal);
            }
            else
            {
                // On edit, the old side comes from the mapped model. Only missing Hijri old dates
                // are filled in, computed from the old Gregorian dates.
                ContractsRenewal.ContractsRenewalCode = id.GetValueOrDefault();
                ContractsRenewal.ContractDateOldHijri = model.ContractDateOldHijri ?? DateUtilities.ConvertDateToHijri(ContractsRenewal.ContractDateOld, (byte)0);
                ContractsRenewal.ContractExpireDateOldHijri = model.ContractExpireDateOldHijri ?? DateUtilities.ConvertDateToHijri(ContractsRenewal.ContractExpireDateOld, (byte)0);

                _unitOfWork.ContractsRenewalRepository.Edit(id.GetValueOrDefault(), ContractsRenewal);
            }
            // Insert and edit both make the renewal's new side the employee's current contract,
            // computing Hijri strings when they are absent.
            employee.ContractDate = ContractsRenewal.ContractDateNew;
            employee.ContractDateHijri = ContractsRenewal.ContractDateNewHijri ?? DateUtilities.ConvertDateToHijri(ContractsRenewal.ContractDateNew, (byte)0);
            employee.ContractExpireDate = ContractsRenewal.ContractExpireDateNew;
            employee.ContractExpireDateHijri = ContractsRenewal.ContractExpireDateNewHijri ?? DateUtilities.ConvertDateToHijri(ContractsRenewal.ContractExpireDateNew, (byte)0);
            employee.ContractCode = ContractsRenewal.ContractCodeNew;

            // On insert, the employee's modification stamp takes the model's creation stamp. A null
            // Audit on the model leaves both values null.
            employee.Audit.ModifiedBy = id == null ? model?.Audit?.CreatedBy : model?.Audit?.ModifiedBy;
            employee.Audit.ModificationDate = id == null ? model?.Audit?.CreationDate : model?.Audit?.ModificationDate;

            _unitOfWork.EmployeeRepo.UpdateEmployee(employee);

            // One Commit saves the renewal and the employee together. The generated renewal code
            // is then copied back to the model for the caller.
            int result = _unitOfWork.Commit();
            model.ContractsRenewalCode = ContractsRenewal.ContractsRenewalCode;
            return result;
        }

        /// <summary>
        /// Returns every renewal of one employee, with no privilege filter and no paging.
        /// EmployeeCode is shown as "code-name" in the current language.
        /// </summary>
        public List<ContractsRenewalGridDto> GetContractsRenewalByEmployeeCode(int employeeCode)
        {
            var ContractsRenewalQuper = _unitOfWork.ContractsRenewalRepository
                   .GetAllQueryable().Where(x => x.EmployeeCode == employeeCode);

            var ContractsRenewalReturn =
                    ContractsRenewalQuper.Select(p => new ContractsRenewalGridDto
                    {
                        ContractsRenewalCode = p.ContractsRenewalCode,
                        Serial = p.Serial,
                        DocumentationDone = p.DocumentationDone,
                        RenewalDate = (p.RenewalDate != null) ? p.RenewalDate.Value.ToString("yyyy-MM-dd") : string.Empty,
                        EmployeeCode = ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? string.Format("{0}-{1}", p.EmployeeCode, p.EmployeeCodeNavigation.Arabic_Name)
                            : string.Format("{0}-{1}", p.EmployeeCodeNavigation.EmployeeCode, p.EmployeeCodeNavigation.Name),
                        ContractDateOld = HRCommonFunctions.FormatDate(p.ContractDateOld, p.ContractDateOldHijri),
                        ContractDateNew = HRCommonFunctions.FormatDate(p.ContractDateNew, p.ContractDateNewHijri),
                        ContractExpireDateNew = HRCommonFunctions.FormatDate(p.ContractExpireDateNew, p.ContractExpireDateNewHijri),
                        ContractExpireDateOld = HRCommonFunctions.FormatDate(p.ContractExpireDateOld, p.ContractExpireDateOldHijri),
                        ContractCodeNew = p.ContractCodeNewNavigation != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? string.Format(" {0}", p.ContractCodeNewNavigation.Arabic_Name) : string.Format(" {0}", p.ContractCodeNewNavigation.Name)) : string.Empty,
                        ContractCodeOld = p.ContractCodeOldNavigation != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? string.Format(" {0}", p.ContractCodeOldNavigation.Arabic_Name) : string.Format(" {0}", p.ContractCodeOldNavigation.Name)) : string.Empty
                    }).ToList();
            // When nothing matches, the result is an empty list, never null.
            if (!ContractsRenewalReturn.Any())
            {
                return new List<ContractsRenewalGridDto>();
            }
            return ContractsRenewalReturn;

        }

        /// <summary>
        /// Marks each listed renewal as documented and stamps RenewalDate and the audit fields with
        /// ActionDate and ActionBy. Codes that match no row are skipped without error, and
        /// duplicate codes still match each row only once. All edits go out in the single Commit at
        /// the end.
        /// </summary>
        public int SaveDocumentationDone(List<int> contractsRenewalCodes, int ActionBy, DateTime ActionDate)
        {
            _unitOfWork.LogData = LogData;

            var ContractsRenewalQuper = _unitOfWork.ContractsRenewalRepository
                .GetAllQueryable().Where(x => contractsRenewalCodes.Contains(x.ContractsRenewalCode));

            foreach (var item in ContractsRenewalQuper)
            {
                item.DocumentationDone = true;
                item.RenewalDate = ActionDate;
                item.Audit.ModificationDate = ActionDate;
                item.Audit.ModifiedBy = ActionBy;
                _unitOfWork.ContractsRenewalRepository.Edit(item.ContractsRenewalCode, item);
            }

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Returns the highest Serial, cast to int, plus one; with serials 3 and 7 the result is 8,
        /// and with an empty table it is 1. It runs on its own connection outside the unit of work,
        /// so the value is read before the renewal is committed.
        /// </summary>
        public int GetNextSerial()
        {
            using (var db = new SqlConnection(GetConectionByConfig()))
            {
                db.Open();
                string query = "SELECT ISNULL(MAX(CAST(Serial AS int)), 0) + 1 FROM ContractsRenewal;";
                var result = db.QuerySingle<int>(query);
                return result;
            }
        }

        private string GetConectionByConfig()
        {
            // When the ReadTimeAttandancePayRoll parameter converts to true, the payroll
            // connection is used; otherwise the branch connection is used.
            var PayrollAndTimeAttendancedb = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("ReadTimeAttandancePayRoll"));
            string ConnectionString = PayrollAndTimeAttendancedb ?
               ApplicationContext.ConnectionManager.PayrollConnectionString : ApplicationContext.ConnectionManager.BranchConnectionString;
            return ConnectionString;
        }

        #endregion Methods
    }
}
