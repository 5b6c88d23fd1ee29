/*
 * Serves the time schedule type lookup in the way of QualificationAppService: GetById returns the
 * save DTO, Save refuses a new serial that is already used, and GetNextSerial proposes the next one.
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
    public class TimeScheduleTypeAppService : ITimeScheduleTypeAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Handed to the unit of work at the start of Remove and Save.
        /// </summary>
        public LogData LogData { get; set; }

        public TimeScheduleTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Returns every type as grid rows, without paging.
        /// </summary>
        public IList<TimeScheduleTypeGridDto> GetAll()
        {
            return _mapper.Map<List<TimeScheduleTypeGridDto>>(_unitOfWork.TimeScheduleTypeRepository.GetAll());
        }

        public PagingResult<TimeScheduleTypeGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.TimeScheduleTypeRepository.GetAllQueryable();
            // With no quick search text the query stays unfiltered, so the page is drawn from all
            // types. With text, a type matches on a fragment of its Arabic or other name.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            return _mapper.Map<PagingResult<TimeScheduleTypeGridDto>>(query.ToPagingResult(search.PagingRequest));
        }

        /// <summary>
        /// An unknown id throws CustomException instead of returning null.
        /// </summary>
        public TimeScheduleTypeDto GetById(int id)
        {
            var entity = _unitOfWork.TimeScheduleTypeRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            return _mapper.Map<TimeScheduleTypeDto>(entity);
        }

        /// <summary>
        /// Returns the same rows as GetAll, shaped as list DTOs.
        /// </summary>
        public IList<TimeScheduleTypeListDto> GetList()
        {
            return _mapper.Map<IList<TimeScheduleTypeListDto>>(_unitOfWork.TimeScheduleTypeRepository.GetAll());
        }

        /// <summary>
        /// The row is loaded first, so an unknown id throws CustomException before Commit is
        /// reached. The method returns Commit's result.
        /// </summary>
        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.TimeScheduleTypeRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.TimeScheduleTypeRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Maps the model to a new entity, then adds or edits it, and returns what Commit returns.
        /// </summary>
        public int Save(TimeScheduleTypeDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<TimeScheduleTypeDto, TimeScheduleType>(model);
            // A null id adds a new type; any value edits the type with that code.
            if (id == null)
            {
                // Only adds are checked against stored serials. A new type with serial 5 is
                // refused when any type already has 5, and the message shows that serial.
                if (_unitOfWork.TimeScheduleTypeRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }
                _unitOfWork.TimeScheduleTypeRepository.Add(entity);
            }
            else
            {
                // The key comes from id, so the edit targets the requested record.
                entity.TimeScheduleTypeCode = id.Value;
                _unitOfWork.TimeScheduleTypeRepository.Edit(id.Value, entity);
            }
            var result = _unitOfWork.Commit();
            // Copied back after Commit so the caller's model carries the saved key.
            model.TimeScheduleTypeCode = entity.TimeScheduleTypeCode;
            return result;
        }

        public string GetNextSerial()
        {
            // The largest numeric serial plus one, as text: a maximum of 41 gives "42".
            return (_unitOfWork.TimeScheduleTypeRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
        }
    }
}
