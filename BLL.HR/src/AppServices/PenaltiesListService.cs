/*
 * Serves the penalties lookup list through the unit of work's penalties repository and maps the
 * entities to grid, list and detail DTOs with AutoMapper. Reads return every penalty, one
 * quick-search page, a single penalty, or the open penalties with descriptions in the current
 * language. Save and Remove first hand LogData to the unit of work and then return the count from
 * one Commit. GetNextSerial proposes the serial for a new penalty.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR.AppServices
{
    public class PenaltiesListService : IPenaltiesListService, ILogData
    {
        /// <summary>
        /// Assigned by the caller before Save or Remove, which copy it onto the unit of work so
        /// that their commit carries it.
        /// </summary>
        public LogData LogData { get; set; }
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public PenaltiesListService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<PenaltiesListGridDto> GetAll()
        {
            var lists = _unitOfWork.PenaltiesListRepository.GetAll();
            return _mapper.Map<List<PenaltiesListGridDto>>(lists);
        }

        public PagingResult<PenaltiesListGridDto> GetAllSearch(QuickSearchDto search)
        {
            // The filter applies only when quick search is on and the text is non-empty; otherwise
            // every penalty is paged. A row matches if the text occurs in the Arabic name, the
            // English name or the serial.
            var query = _unitOfWork.PenaltiesListRepository.GetAllQueryable().WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                                     p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                     p.Name.Contains(search.SrchQuickSearch) ||
                                     p.PenaltiesListSerial.Contains(search.SrchQuickSearch)
                                    );

            var result = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<PenaltiesListGridDto>>(result);
        }

        public PenaltiesListDto GetById(short id)
        {
            var entity = _unitOfWork.PenaltiesListRepository.GetById(id);
            // A missing id raises CustomException with the not-exist message instead of returning
            // null.
            if (entity != null)
            {
                return _mapper.Map<PenaltiesListDto>(entity);
            };
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<PenaltiesListListDto> GetList()
        {
            var list = _unitOfWork.PenaltiesListRepository.GetAll();
            return _mapper.Map<IList<PenaltiesListListDto>>(list);
        }

        public int Remove(short id)
        {
            _unitOfWork.LogData = LogData;
            // An unknown id throws here, so nothing is removed and Commit is never reached.
            var entity = _unitOfWork.PenaltiesListRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.PenaltiesListRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(PenaltiesListDto model, short? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<PenaltiesListDto, DAL.HR.Entities.PenaltiesList>(model);
            if (!id.HasValue)
            {
                _unitOfWork.PenaltiesListRepository.Add(entity);
            }
            else
            {
                // The key comes from id, not from the posted model, so the edit targets that row.
                entity.PenaltyCode = id.Value;
                // ShowInRequest is read from the stored row, so an edit keeps the stored value
                // whatever the model carries.
                var showInRequest = _unitOfWork.PenaltiesListRepository.GetById(id.Value)?.ShowInRequest;
                entity.ShowInRequest = showInRequest;
                _unitOfWork.PenaltiesListRepository.Edit(id.Value, entity);
            }

            var result = _unitOfWork.Commit();
            // Copied back after Commit so that a key assigned to a new penalty reaches the caller;
            // on edit it equals id.
            model.PenaltyCode = entity.PenaltyCode;
            return result;
        }


        public string GetNextSerial()
        {
            // Serials are stored as text, and those that fail int.TryParse, including values
            // beyond int range, are skipped. For "3", "10" and "A7" the maximum is 10 and "11" is
            // returned; with no numeric serial DefaultIfEmpty gives 0 and the result is "1".
            var serials = _unitOfWork.PenaltiesListRepository.GetAll().Select(x => x.PenaltiesListSerial)
                .Where(s => int.TryParse(s, out _))
                .Select(s => int.Parse(s))
                .DefaultIfEmpty(0)
                .Max();
            Int32 nextSerial = serials + 1;
            return nextSerial.ToString();
        }

        public List<PenaltiesListWithDescriptionDto> GetPenaltiesListWithDescription()
        {
            // Only penalties whose Closed is false or null are returned. Arabic as the current
            // language selects Arabic_Name and the Arabic descriptions, and any other language
            // selects the English ones, so serial "4" with Name "Warning" gives "4 - Warning".
            var data = _unitOfWork.PenaltiesListRepository.GetAllQueryable()
                    .Where(x=>x.Closed == false || x.Closed == null)
                    .Select(p => new PenaltiesListWithDescriptionDto
                    {
                        PenaltyCode = p.PenaltyCode,
                        PenaltyName = p != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ?string.Format("{0} - {1}", p.PenaltiesListSerial, p.Arabic_Name) : string.Format("{0} - {1}", p.PenaltiesListSerial, p.Name)) : string.Empty,
                        Description1 = p != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? p.DescriptionArabic1 : p.DescriptionEnglish1) : string.Empty,
                        Description2 = p != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? p.DescriptionArabic2 : p.DescriptionEnglish2) : string.Empty,
                        Description3 = p != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? p.DescriptionArabic3 : p.DescriptionEnglish3) : string.Empty,
                        Description4 = p != null ? (ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic ? p.DescriptionArabic4 : p.DescriptionEnglish4) : string.Empty,
                    }).ToList();
            return data;
        }
    }

}
