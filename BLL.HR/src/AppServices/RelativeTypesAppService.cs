/*
 * Serves the relative types lookup through the unit of work's repository and maps the entities
 * with AutoMapper. Reads return every type, one quick-search page, a single type or only the open
 * types. Save rejects a new type whose serial is already used, and then Save or Remove hands
 * LogData to the unit of work and returns the count from one Commit. GetNextSerial proposes a
 * serial, but Save still checks new types for duplicates itself.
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
    public class RelativeTypesAppService : IRelativeTypesAppService, ILogData
    {
        public LogData LogData { get; set; }
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public RelativeTypesAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<RelativeTypesGridDto> GetAll()
        {
            var lists = _unitOfWork.RelativeTypesRepository.GetAll();
            return _mapper.Map<List<RelativeTypesGridDto>>(lists);
        }

        public PagingResult<RelativeTypesGridDto> GetAllSearch(QuickSearchDto search)
        {
            // The filter applies only when quick search is on and the text is non-empty, and it
            // matches the Arabic or English name.
            var query = _unitOfWork.RelativeTypesRepository.GetAllQueryable().WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                                     p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                     p.Name.Contains(search.SrchQuickSearch)
                                    );

            var result = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<RelativeTypesGridDto>>(result);
        }

        public RelativeTypesListDto GetById(int id)
        {
            var entity = _unitOfWork.RelativeTypesRepository.GetById(id);
            // A missing id raises CustomException with the not-exist message.
            if (entity != null)
            {
                return _mapper.Map<RelativeTypesListDto>(entity);
            };
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<RelativeTypesListDto> GetList()
        {
            // Only types whose Closed is exactly false are listed.
            var list = _unitOfWork.RelativeTypesRepository.GetAllQueryable().Where(x => x.Closed == false).ToList();
            return _mapper.Map<IList<RelativeTypesListDto>>(list);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // An unknown id throws before Remove, so nothing is committed.
            var entity = _unitOfWork.RelativeTypesRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.RelativeTypesRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(RelativeTypesDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<RelativeTypesDto, DAL.HR.Entities.RelativeTypes>(model);
            if (!id.HasValue)
            {
                // The duplicate check runs only for new types. If any stored type has the same
                // Serial, the exception carries that serial in its message and is thrown before
                // Add, so nothing is committed. The edit branch writes without this check.
                bool serial = _unitOfWork.RelativeTypesRepository.GetAll().Any(p => p.Serial == model.Serial);
                if (serial)
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }
                _unitOfWork.RelativeTypesRepository.Add(entity);
            }
            else
            {
                // The key comes from id, not from the mapped model.
                entity.RelativeTypeCode = id.Value;
                _unitOfWork.RelativeTypesRepository.Edit(id.Value, entity);
            }

            var result = _unitOfWork.Commit();
            // Copied back after Commit so that a key assigned to a newly added type reaches the
            // caller.
            model.RelativeTypeCode = entity.RelativeTypeCode;
            return result;
        }

        public string GetNextSerial()
        {
            // Non-numeric serials are skipped and the highest numeric one is raised by one, so
            // "1", "5" and "B" give "6", and a table with no numeric serial gives "1".
            var serials = _unitOfWork.RelativeTypesRepository.GetAll().Select(x => x.Serial)
        .Where(s => int.TryParse(s, out _))
        .Select(s => int.Parse(s))
        .DefaultIfEmpty(0)
        .Max();
            Int32 nextSerial = serials + 1;
            return nextSerial.ToString();
        }
    }
}
