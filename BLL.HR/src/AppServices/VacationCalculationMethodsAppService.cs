/*
 * Serves the vacation calculation methods lookup (byte codes) in the way of
 * VacationCollectTypeAppService: Save refuses a new serial that is already used, and GetNextSerial
 * proposes the next one.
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
    public class VacationCalculationMethodsAppService : IVacationCalculationMethodsAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Given to the unit of work before Remove or Save stage anything.
        /// </summary>
        public LogData LogData { get; set; }

        public VacationCalculationMethodsAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Returns all methods as grid rows, without paging.
        /// </summary>
        public IList<VacationCalculationMethodsGridDto> GetAll()
        {
            return _mapper.Map<List<VacationCalculationMethodsGridDto>>(_unitOfWork.VacationCalculationMethodsRepository.GetAll());
        }

        public PagingResult<VacationCalculationMethodsGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.VacationCalculationMethodsRepository.GetAllQueryable();
            // The name filter needs text, so an empty quick search pages every method. A fragment
            // such as "mon" matches either the Arabic name or the other name.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            return _mapper.Map<PagingResult<VacationCalculationMethodsGridDto>>(query.ToPagingResult(search.PagingRequest));
        }

        /// <summary>
        /// Keys are bytes, so only codes 0 to 255 can be requested. An unknown code throws
        /// CustomException.
        /// </summary>
        public VacationCalculationMethodsDto GetById(byte id)
        {
            var entity = _unitOfWork.VacationCalculationMethodsRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            return _mapper.Map<VacationCalculationMethodsDto>(entity);
        }

        public IList<VacationCalculationMethodsListDto> GetList()
        {
            // Returns the same rows as GetAll, in the list DTO shape.
            return _mapper.Map<IList<VacationCalculationMethodsListDto>>(_unitOfWork.VacationCalculationMethodsRepository.GetAll());
        }

        /// <summary>
        /// Removal is staged only for a row that exists, and the method returns Commit's result.
        /// </summary>
        public int Remove(byte id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.VacationCalculationMethodsRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.VacationCalculationMethodsRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// A null id adds a method after checking its serial. A value edits the method with that
        /// byte code.
        /// </summary>
        public int Save(VacationCalculationMethodsDto model, byte? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<VacationCalculationMethodsDto, VacationCalculationMethods>(model);
            if (id == null)
            {
                // A serial already held by any method blocks the add: entering serial 3 a second
                // time throws, with 3 in the message. Edits skip this check.
                if (_unitOfWork.VacationCalculationMethodsRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }
                _unitOfWork.VacationCalculationMethodsRepository.Add(entity);
            }
            else
            {
                // The key comes from id, so the edit targets the requested record.
                entity.VacationCalcCode = id.Value;
                _unitOfWork.VacationCalculationMethodsRepository.Edit(id.Value, entity);
            }
            // The method returns the count from Commit, and the key copy below has no effect on
            // that count.
            var result = _unitOfWork.Commit();
            // Copied back after Commit so the caller's model carries the saved key.
            model.VacationCalcCode = entity.VacationCalcCode;
            return result;
        }

        public string GetNextSerial()
        {
            // The largest numeric serial plus one, as text: a maximum of 41 gives "42".
            return (_unitOfWork.VacationCalculationMethodsRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
        }
    }
}
