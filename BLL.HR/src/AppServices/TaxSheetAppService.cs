/*
 * Handles tax sheet records and their template lookups. The list, search, fetch, remove and save
 * calls work through the unit of work and AutoMapper, and writes attach LogData before a single
 * commit. New sheets need an unused serial, and the next numeric serial is suggested. Open sheets
 * can be listed for a single template code, with a display label built in the query from the
 * serial and the name that matches the current language.
 */
using System.Collections.Generic;
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR.AppServices
{
    public class TaxSheetAppService : ITaxSheetAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Copied onto the unit of work at the start of Save and Remove, so the caller sets it
        /// before either call.
        /// </summary>
        public LogData LogData { get; set; }

        public TaxSheetAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<TaxSheetGridDto> GetAll()
        {
            var res = _unitOfWork.TaxSheetRepository.GetAll();
            return _mapper.Map<List<TaxSheetGridDto>>(res);
        }

        public PagingResult<TaxSheetGridDto> GetAllSearch(QuickSearchDto search)
        {
            var rows = _unitOfWork.TaxSheetRepository.GetAllQueryable();

            // An active term keeps rows whose Arabic or other name contains it or whose serial
            // equals it exactly. Otherwise all rows are paged.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                rows = rows
                    .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                        p => p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                             p.Name.Contains(search.SrchQuickSearch) || p.Serial == search.SrchQuickSearch)
                    .AsQueryable();
            }
            var pagingRows = rows.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<TaxSheetGridDto>>(pagingRows);
        }
        public TaxSheetDto GetById(int id)
        {
            var result = _unitOfWork.TaxSheetRepository.GetById(id);
            if (result != null)
            {
                return _mapper.Map<TaxSheetDto>(result);
            }

            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<TaxSheetListDto> GetList()
        {
            // Closed sheets are left out of this list, though GetAll still returns them.
            var result = _unitOfWork.TaxSheetRepository.GetAllQueryable().Where(x => x.Closed == false);
            return _mapper.Map<IList<TaxSheetListDto>>(result);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var taxSheet = _unitOfWork.TaxSheetRepository.GetById(id);
            if (taxSheet == null)
                throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.TaxSheetRepository.Remove(taxSheet);
            return _unitOfWork.Commit();
        }

        public int Save(TaxSheetDto model, int? id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<TaxSheetDto, TaxSheet>(model);
            if (id == null)
            {
                // Only additions are checked for a repeated serial.
                if (_unitOfWork.TaxSheetRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }

                _unitOfWork.TaxSheetRepository.Add(entity);
            }
            else
            {
                // The id argument sets the key, so the edit replaces the record stored under that
                // id.
                entity.TaxSheetCode = id.GetValueOrDefault();
                _unitOfWork.TaxSheetRepository.Edit(id.GetValueOrDefault(), entity);
            }
            var result = _unitOfWork.Commit();
            // Filled after Commit so the caller gets the code held by the saved entity, including
            // that of a new sheet.
            model.TaxSheetCode = entity.TaxSheetCode;

            return result;
        }

        #region Methods AppService

        public string GetNextSerial()
        {
            // Only serials that parse as integers count. Stored serials "2", "15" and "X" give a
            // maximum of 15, so "16" is returned. With no numeric serial the result is "1".
            var maxSerial = _unitOfWork.TaxSheetRepository.GetAll()
                .Select(x => x.Serial)
                .Where(s => int.TryParse(s, out int v))
                .Select(s => int.Parse(s))
                .DefaultIfEmpty(0)
                .Max();

            return (maxSerial + 1).ToString();
        }
        /// <summary>
        /// Returns the template lookup list from LookupResources. It does not go through the unit
        /// of work.
        /// </summary>
        public List<LookupDto> GetTaxSheetTemplate()
        {
            return LookupResources.GetTaxSheetTemplate();
        }

        /// <summary>
        /// Only open sheets for the given template are returned. The label is built in the
        /// projection as serial, hyphen, then the Arabic name when the current language is Arabic
        /// and the other name otherwise, so serial "5" with name "Basic" becomes "5-Basic".
        /// </summary>
        public IList<TaxSheetListDto> GetTaxSheetTemplateByTemplate(int taxSheetTemplateCode)
        {
            return _unitOfWork.TaxSheetRepository.GetAllQueryable()
                .Where(x => x.Closed == false && x.TaxSheetTemplateCode == taxSheetTemplateCode)
                 .Select(p => new TaxSheetListDto()
                 {
                     TaxSheetName = AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? $"{p.Serial}-{p.Arabic_Name}" : $"{p.Serial}-{p.Name}",
                     TaxSheetCode = p.TaxSheetCode
                 })
                 .ToList();
        }

        #endregion Methods AppService
    }
}
