/*
 * Serves the promotion reasons lookup through the unit of work's repository and maps the entities
 * to list, grid and detail DTOs with AutoMapper. Reads return every reason, one quick-search page
 * or a single reason. Save adds or edits and Remove deletes; both give LogData to the unit of work
 * and return the count from one Commit.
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
    public class PromotionReasonAppService : IPromotionReasonAppService, ILogData
    {
        public LogData LogData { get; set; }
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public PromotionReasonAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<PromotionReasonListDto> GetAll()
        {
            var lists = _unitOfWork.PromotionReasonRepository.GetAll();
            return _mapper.Map<List<PromotionReasonListDto>>(lists);
        }

        public PagingResult<PromotionReasonGridDto> GetAllSearch(QuickSearchDto search)
        {
            // The filter applies only when quick search is on and the text is non-empty, and it
            // matches the Arabic or English name.
            var query = _unitOfWork.PromotionReasonRepository.GetAllQueryable().WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                                     p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                     p.Name.Contains(search.SrchQuickSearch)
                                    );

            var result = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<PromotionReasonGridDto>>(result);
        }

        public PromotionReasonDto GetById(byte id)
        {
            var entity = _unitOfWork.PromotionReasonRepository.GetById(id);
            // A missing id raises CustomException with the not-exist message.
            if (entity != null)
            {
                return _mapper.Map<PromotionReasonDto>(entity);
            };
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<PromotionReasonListDto> GetList()
        {
            // Every reason is returned, with no Closed filter.
            var list = _unitOfWork.PromotionReasonRepository.GetAllQueryable();
            return _mapper.Map<IList<PromotionReasonListDto>>(list);
        }

        public int Remove(byte id)
        {
            _unitOfWork.LogData = LogData;
            // An unknown id throws before anything is removed or committed.
            var entity = _unitOfWork.PromotionReasonRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.PromotionReasonRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(PromotionReasonDto model, byte? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<PromotionReasonDto, DAL.HR.Entities.PromotionReason>(model);
            // A null id means a new reason; any value, including 0, edits the row with that key.
            if (id == null)
            {
                _unitOfWork.PromotionReasonRepository.Add(entity);
            }
            else
            {
                // The key comes from id, not from the mapped model.
                entity.PromotionReasonCode = id.Value;
                _unitOfWork.PromotionReasonRepository.Edit(id.Value, entity);
            }

            var result = _unitOfWork.Commit();
            // Copied back after Commit so that a key assigned to a newly added reason reaches the
            // caller.
            model.PromotionReasonCode = entity.PromotionReasonCode;
            return result;
        }
    }
}
