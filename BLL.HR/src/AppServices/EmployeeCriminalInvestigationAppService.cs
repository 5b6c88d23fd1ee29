/*
 * Keeps one criminal-record certificate per employee, keyed by employee code. Search either
 * matches the quick text against employee names or filters by employee code. The result rows show
 * dates as Gregorian alone or followed by Hijri, depending on a config parameter. GetById puts the
 * employee code into OldValue, and Save uses that value to refuse an edit that would move the
 * certificate to another employee.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using Models.HR;
using Models.HR.Resource;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using SharedKernel.Global.Helper;

namespace BLL.HR.AppServices
{
    public class EmployeeCriminalInvestigationAppService : IEmployeeCriminalInvestigationAppService, ILogData
    {
        #region Properties
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Copied onto the unit of work before Remove and Save, so it must be set before those
        /// calls.
        /// </summary>
        public LogData LogData { get; set; }
        #endregion Properties

        #region Constructor
        public EmployeeCriminalInvestigationAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        #endregion Constructor

        #region Methods
        public IList<EmployeeCriminalInvestigationGridDto> GetAll()
        {
            // Every record, listed as the search lists them.
            return GetAllSearch(new EmployeeCriminalInvestigationSearchDto()).Items;
        }

        public PagingResult<EmployeeCriminalInvestigationGridDto> GetAllSearch(EmployeeCriminalInvestigationSearchDto search)
        {
            var EmployeeCriminalInvestigationQuper = _unitOfWork.EmployeeCriminalInvestigationRepository
                .GetAllQueryable();

            // The quick text and the employee-code filter exclude each other, and there is no
            // user-privilege filter here.
            if (search.IsQuickSearch && !(string.IsNullOrEmpty(search.SrchQuickSearch)))
            {
                EmployeeCriminalInvestigationQuper = EmployeeCriminalInvestigationQuper.WhereIf(search.IsQuickSearch && !(string.IsNullOrEmpty(search.SrchQuickSearch)), p =>
                    p.EmployeeCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch) ||
                    p.EmployeeCodeNavigation.Name.Contains(search.SrchQuickSearch));
            }
            else
            {
                EmployeeCriminalInvestigationQuper = EmployeeCriminalInvestigationQuper
                     .WhereIf(search.SrchEmployeeCode != null,
                      p => p.EmployeeCode == search.SrchEmployeeCode);
            }
            // The Hijri setting is read once per search, so every row in the page uses the same
            // format.
            bool isShowHijriDate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParametersKeys.WFShowHijriDate)));

            return EmployeeCriminalInvestigationQuper.Select(p => new EmployeeCriminalInvestigationGridDto
            {
                EmployeeName = ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? string.Format("{0}-{1}", p.EmployeeCode, p.EmployeeCodeNavigation.Arabic_Name) : string.Format("{0}-{1}", p.EmployeeCodeNavigation.EmployeeCode, p.EmployeeCodeNavigation.Name),
                EmployeeCode = p.EmployeeCode,
                CardNumber = p.CardNumber,
                IssueDateStr = FormatDate(p.IssueDate, p.IssueDateHijri, isShowHijriDate),
                ExpireDateStr = FormatDate(p.ExpireDate, p.ExpireDateHijri, isShowHijriDate),
                IssuePlace = p.IssuePlace

            }).ToPagingResult(search.PagingRequest);
        }
        /// <summary>
        /// With no Gregorian date the result is empty, even when a Hijri string is stored. With
        /// showHijri off it is yyyy-MM-dd. Otherwise it is "Gregorian - Hijri", and the Hijri part
        /// is converted from the Gregorian date when the stored string is null or empty.
        /// </summary>
        public static string FormatDate(DateTime? gregorian, string hijri, bool showHijri)
        {
            if (!gregorian.HasValue) return string.Empty;
            string greg = gregorian.Value.ToString("yyyy-MM-dd");
            if (!showHijri) return greg;
            string hijriVal = string.IsNullOrEmpty(hijri) ? DateUtilities.ConvertDateToHijri(gregorian.Value, (byte)0) : hijri;
            return greg + " - " + hijriVal;
        }

        public EmployeeCriminalInvestigationDto GetById(int id)
        {
            var EmployeeCriminalInvestigation = _unitOfWork.EmployeeCriminalInvestigationRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            var result = _mapper.Map<EmployeeCriminalInvestigationDto>(EmployeeCriminalInvestigation);
            // OldValue carries the stored employee code so that Save can detect an attempt to
            // change the employee.
            result.OldValue = EmployeeCriminalInvestigation.EmployeeCode;
            return result;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var EmployeeCriminalInvestigation = _unitOfWork.EmployeeCriminalInvestigationRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.EmployeeCriminalInvestigationRepository.Remove(EmployeeCriminalInvestigation);
            return _unitOfWork.Commit();
        }

        public int Save(EmployeeCriminalInvestigationSaveDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var EmployeeCriminalInvestigation = _mapper.Map<EmployeeCriminalInvestigationSaveDto, DAL.HR.Entities.EmployeeCriminalInvestigation>(model);
            // Any existing certificate for the model's employee blocks the save. On edit, rows
            // whose EmployeeCode equals id are excluded from this check.
            if(_unitOfWork.EmployeeCriminalInvestigationRepository.GetAllQueryable().Any(x=> x.EmployeeCode == model.EmployeeCode && (!id.HasValue || x.EmployeeCode != id.Value)))
            {
                throw new CustomException(HRCommonRes.EmployeeCriminalInvestigationAlreadyExistsMsg);
            }
            if (id == null)
            {
                _unitOfWork.EmployeeCriminalInvestigationRepository.Add(EmployeeCriminalInvestigation);
            }
            else
            {
                // A null OldValue counts as 0, so an edit without it fails unless the mapped
                // employee code is also 0. After the check, the key is forced to id.
                if(EmployeeCriminalInvestigation.EmployeeCode != model.OldValue.GetValueOrDefault())
                {
                    throw new CustomException(HRCommonRes.EmployeeCriminalInvestigationCanNotChangeEmployeeMsg);
                }
                EmployeeCriminalInvestigation.EmployeeCode = id.GetValueOrDefault();
                _unitOfWork.EmployeeCriminalInvestigationRepository.Edit(id.GetValueOrDefault(), EmployeeCriminalInvestigation);
            }

            // After the commit, the model receives the saved record's employee code.
            int result = _unitOfWork.Commit();
            model.EmployeeCode = EmployeeCriminalInvestigation.EmployeeCode;
            return result;
        }
        
        #endregion Methods
    }
}
