/*
 * Serves the vacation accrual type lookup list through the unit of work's
 * VacationCollectTypeRepository, mapping between entities and grid, list and detail DTOs with
 * AutoMapper. Reads and the name-based paged search follow the same pattern as the other lookup
 * services. Writes copy LogData onto the unit of work before Commit. Save guards new records
 * against reuse of an existing Serial, and GetNextSerial supplies a suggested serial to start
 * from.
 */
using AutoMapper;
using DAL.HR;
using DAL.HR.Entities;
using DAL.HR.IRepositories;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Linq;

namespace BLL.HR.AppServices
{

    public class VacationCollectTypeAppService : HR._IAppServices.IVacationCollectTypeAppService, HR._IAppServices.ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public VacationCollectTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<VacationCollectTypeGridDto> GetAll()
        {
            var dataSource = _unitOfWork.VacationCollectTypeRepository.GetAll();
            return _mapper.Map<List<VacationCollectTypeGridDto>>(dataSource);
        }

        public PagingResult<VacationCollectTypeGridDto> GetAllSearch(QuickSearchDto search)
        {
            var dataSource = _unitOfWork.VacationCollectTypeRepository.GetAllQueryable();

            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // The search matches the text inside Arabic_Name or Name and is skipped when quick
                // search is off or the text is empty.
                dataSource = dataSource.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                                                                                                       || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var dataResult = dataSource.ToPagingResult(search.PagingRequest);

            return _mapper.Map<PagingResult<VacationCollectTypeGridDto>>(dataResult);
        }

        public VacationCollectTypeDto GetById(byte id)
        {
            var vacationCollectType = _unitOfWork.VacationCollectTypeRepository.GetById(id);
            if (vacationCollectType != null)
            {
                return _mapper.Map<VacationCollectTypeDto>(vacationCollectType);
            }
            throw new CustomException(HRCommonRes.NotExistdata);
        }
        public IList<VacationCollectTypeListDto> GetList()
        {
            var dataSource = _unitOfWork.VacationCollectTypeRepository.GetAll();
            return _mapper.Map<IList<VacationCollectTypeListDto>>(dataSource);
        }
        public int Remove(byte id)
        {
            _unitOfWork.LogData = LogData;
            var vacationCollectType = _unitOfWork.VacationCollectTypeRepository.GetById(id);
            _ = vacationCollectType ?? throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.VacationCollectTypeRepository.Remove(vacationCollectType);
            return _unitOfWork.Commit();
        }
        public int Save(VacationCollectTypeDto model, byte? id)
        {
            _unitOfWork.LogData = LogData;
            var newData = _mapper.Map<VacationCollectTypeDto, VacationCollectType>(model);
            if (id == null)
            {
                // Only inserts check Serial. If any stored type already has the model's Serial,
                // the save is refused with a message formatted with that serial, and nothing is
                // staged.
                if (_unitOfWork.VacationCollectTypeRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

                }
                _unitOfWork.VacationCollectTypeRepository.Add(newData);
            }
            else
            {
                // Updates skip the serial check and hand the id and the mapped entity to Edit.
                _unitOfWork.VacationCollectTypeRepository.Edit((byte)id, newData);
            }
            var Result = _unitOfWork.Commit();
            // After Commit the entity's code is copied onto the model so the caller can read it.
            model.VacationCollectCode = newData.VacationCollectCode;
            return Result;
        }
        public string GetNextSerial()
        {
            var maxSerial = _unitOfWork.VacationCollectTypeRepository.GetMaxSerialNumber(x => x.Serial);
            // Adds one to the largest stored Serial; a maximum of 4 yields the suggestion "5".
            int newSerial = maxSerial + 1;
            return newSerial.ToString();
        }

    }
}
