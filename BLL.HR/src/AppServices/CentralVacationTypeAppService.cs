/*
 * Serves central vacation type records through a unit of work and AutoMapper. Reads use
 * CentralVacationTypeRepository and return grid DTOs, list DTOs, or the same
 * CentralVacationTypeDto shape that Save accepts. Writes copy LogData onto the unit of work, stage
 * the mapped entity and persist it with one Commit. Save rejects a reused serial on insert, and
 * GetNextSerial derives its suggestion from CentralVacationTypeRepository.
 */
using AutoMapper;
using DAL.HR;
using DAL.HR.Entities;
using DAL.HR.Repositories;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using BLL.HR._IAppServices;
using DALTATO.ExtensionMethods;

namespace BLL.HR.AppServices
{
    public class CentralVacationTypeAppService : ICentralVacationTypeAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }
        public CentralVacationTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<CentralVacationTypeGridDto> GetAll()
        {
            var dbData = _unitOfWork.CentralVacationTypeRepository.GetAll();
            return _mapper.Map<List<CentralVacationTypeGridDto>>(dbData);

        }
        /// <summary>
        /// Only a non-empty quick-search text with IsQuickSearch set narrows the query, matching on
        /// Arabic_Name or Name. ToPagingResult then cuts out the requested page for mapping.
        /// </summary>
        public PagingResult<CentralVacationTypeGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.CentralVacationTypeRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf<CentralVacationType>(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            PagingResult<CentralVacationType> pagingResult = query.ToPagingResult(search.PagingRequest);

            return _mapper.Map<PagingResult<CentralVacationTypeGridDto>>(pagingResult);
        }

        /// <summary>
        /// Returns the full CentralVacationTypeDto rather than a list DTO, and throws
        /// CustomException with NotExistdata when the id is unknown.
        /// </summary>
        public CentralVacationTypeDto GetById(int id)
        {
            var dbData = _unitOfWork.CentralVacationTypeRepository.GetById(id);
            if (dbData != null)
            {
                return _mapper.Map<CentralVacationTypeDto>(dbData);

            }
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<CentralVacationTypeListDto> GetList()
        {
            var dbData = _unitOfWork.CentralVacationTypeRepository.GetAll();
            return _mapper.Map<IList<CentralVacationTypeListDto>>(dbData);

        }
        public int Remove(int id)
        {
            // Assigned before the removal is staged, so Commit runs with this service's LogData.
            _unitOfWork.LogData = LogData;
            var dbData = _unitOfWork.CentralVacationTypeRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.CentralVacationTypeRepository.Remove(dbData);
            return _unitOfWork.Commit();
        }
        /// <summary>
        /// Inserts when id is null and updates the record with key id otherwise. Returns Commit's
        /// result.
        /// </summary>
        public int Save(CentralVacationTypeDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var dbData = _mapper.Map<CentralVacationTypeDto, CentralVacationType>(model);
            if (!id.HasValue)
            {
                // Serial reuse is checked only on insert. Example: if "4" exists, a new record
                // with serial "4" throws, and the message names "4".
                if (_unitOfWork.CentralVacationTypeRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }
                _unitOfWork.CentralVacationTypeRepository.Add(dbData);
            }
            else
            {
                // In this branch the entity keeps whatever VacationCode the mapping copied from
                // model; only id is passed to Edit as the key.
                _unitOfWork.CentralVacationTypeRepository.Edit(id.GetValueOrDefault(), dbData);
            }
            var result = _unitOfWork.Commit();

            // Copies the entity's VacationCode back to model after Commit, so the caller's DTO
            // holds the key the entity ended with.
            model.VacationCode = dbData.VacationCode;
            return result;
        }

        public string GetNextSerial()
        {
            // Adds one to what GetMaxSerialNumber returns for the Serial selector on
            // CentralVacationTypeRepository and returns it as text. Example: a returned 9 gives "10".
            return (_unitOfWork.CentralVacationTypeRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
        }

    }
}
