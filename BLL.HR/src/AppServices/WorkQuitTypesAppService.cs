/*
 * Serves the work quit types lookup in the way of RelativeTypesAppService: GetById returns the list
 * DTO, Save refuses a new serial that is already used, and GetNextSerial proposes the next one.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR.AppServices
{
    public class WorkQuitTypesAppService : IWorkQuitTypesAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Handed to the unit of work at the start of Remove and Save.
        /// </summary>
        public LogData LogData { get; set; }

        public WorkQuitTypesAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<WorkQuitTypesGridDto> GetAll()
        {
            // Returns every quit type as a grid row, without paging.
            return _mapper.Map<List<WorkQuitTypesGridDto>>(_unitOfWork.WorkQuitTypesRepository.GetAll());
        }

        public PagingResult<WorkQuitTypesGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.WorkQuitTypesRepository.GetAllQueryable();
            // The filter applies only when quick search has text, matching a fragment of either
            // name. Otherwise the page is cut from all quit types.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            return _mapper.Map<PagingResult<WorkQuitTypesGridDto>>(query.ToPagingResult(search.PagingRequest));
        }

        /// <summary>
        /// Returns the list DTO, not a detail DTO. A missing code throws CustomException.
        /// </summary>
        public WorkQuitTypesListDto GetById(int id)
        {
            var entity = _unitOfWork.WorkQuitTypesRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            return _mapper.Map<WorkQuitTypesListDto>(entity);
        }

        public IList<WorkQuitTypesListDto> GetList()
        {
            // Returns the same rows as GetAll, in list shape.
            return _mapper.Map<IList<WorkQuitTypesListDto>>(_unitOfWork.WorkQuitTypesRepository.GetAll());
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // Loaded first so that an unknown code fails before Commit. The method returns
            // Commit's result.
            var entity = _unitOfWork.WorkQuitTypesRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.WorkQuitTypesRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Without an id the quit type is added after its serial check; with an id, the quit type
        /// with that code is edited.
        /// </summary>
        public int Save(WorkQuitTypesDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<WorkQuitTypesDto, WorkQuitTypes>(model);
            if (id == null)
            {
                // Only adds are checked: saving a new quit type with serial 8 throws when serial 8
                // already exists.
                if (_unitOfWork.WorkQuitTypesRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }
                _unitOfWork.WorkQuitTypesRepository.Add(entity);
            }
            else
            {
                // The key comes from id, so the edit targets the requested record.
                entity.WorkQuitTypeCode = id.Value;
                _unitOfWork.WorkQuitTypesRepository.Edit(id.Value, entity);
            }
            var result = _unitOfWork.Commit();
            // Copied back after Commit so the caller's model carries the saved key.
            model.WorkQuitTypeCode = entity.WorkQuitTypeCode;
            return result;
        }

        public string GetNextSerial()
        {
            // The largest numeric serial plus one, as text: a maximum of 41 gives "42".
            return (_unitOfWork.WorkQuitTypesRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
        }
    }
}
