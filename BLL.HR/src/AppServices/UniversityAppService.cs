/*
 * Serves university records through a unit of work and AutoMapper. Reads go through
 * UniversityRepository and become grid or list DTOs. Save and Remove stage a change on that
 * repository and persist it with one Commit, after copying LogData onto the unit of work, so
 * callers set LogData first. Save refuses a new record whose serial is already taken, and
 * GetNextSerial proposes a numeric serial above all existing ones.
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
    public class UniversityAppService : IUniversityAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }
        public UniversityAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<UniversityGridDto> GetAll()
        {
            var dbData = _unitOfWork.UniversityRepository.GetAll();
            return _mapper.Map<List<UniversityGridDto>>(dbData);

        }
        /// <summary>
        /// Filtering happens only when IsQuickSearch is true and the search text is non-empty; a
        /// record matches if its Arabic_Name or Name contains that text. An unfiltered query still
        /// goes through ToPagingResult, so the caller always receives a single page.
        /// </summary>
        public PagingResult<UniversityGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.UniversityRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf<University>(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            PagingResult<University> pagingResult = query.ToPagingResult(search.PagingRequest);

            return _mapper.Map<PagingResult<UniversityGridDto>>(pagingResult);
        }

        /// <summary>
        /// A missing id is reported by throwing CustomException with the NotExistdata message,
        /// never by returning null.
        /// </summary>
        public UniversityListDto GetById(int id)
        {
            var dbData = _unitOfWork.UniversityRepository.GetById(id);
            if (dbData != null)
            {
                return _mapper.Map<UniversityListDto>(dbData);

            }
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<UniversityListDto> GetList()
        {
            var dbData = _unitOfWork.UniversityRepository.GetAll();
            return _mapper.Map<IList<UniversityListDto>>(dbData);

        }
        public int Remove(int id)
        {
            // Must come before Commit, so the change is committed with this request's LogData.
            _unitOfWork.LogData = LogData;
            var dbData = _unitOfWork.UniversityRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.UniversityRepository.Remove(dbData);
            return _unitOfWork.Commit();
        }
        /// <summary>
        /// Without an id the DTO is inserted; with an id it replaces the stored record with that
        /// key. Returns Commit's result.
        /// </summary>
        public int Save(UniversityDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var dbData = _mapper.Map<UniversityDto, University>(model);
            if (!id.HasValue)
            {
                // Duplicate serials are rejected only when inserting. Example: if "5" is in use, a
                // new record with "5" throws a CustomException whose message includes "5".
                if (_unitOfWork.UniversityRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }
                _unitOfWork.UniversityRepository.Add(dbData);
            }
            else
            {
                // Overrides any UniversityCode mapped from the DTO with id, so Edit updates
                // exactly the record the caller asked for.
                dbData.UniversityCode = id.GetValueOrDefault();
                _unitOfWork.UniversityRepository.Edit(id.GetValueOrDefault(), dbData);
            }
            var result = _unitOfWork.Commit();

            // Copies the key back after Commit, so the caller's DTO ends up with the key of the
            // saved record.
            model.UniversityCode = dbData.UniversityCode;

            return result;
        }

        /// <summary>
        /// Parses every serial that is a valid int, takes the maximum (0 when there are none) and
        /// adds one. Example: "7", "12" and "x" give "13"; an empty table gives "1".
        /// </summary>
        public string GetNextSerial()
        {
            return (_unitOfWork.UniversityRepository.GetAll().Select(x => x.Serial)
                    .Where(s => int.TryParse(s, out _))
                    .Select(s => int.Parse(s))
                    .DefaultIfEmpty(0)
                    .Max() + 1)
                    .ToString();
        }

    }
}
