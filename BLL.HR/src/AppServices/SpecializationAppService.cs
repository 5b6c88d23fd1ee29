/*
 * Serves specialization records through a unit of work and AutoMapper. Reads come from
 * SpecializationRepository and are mapped to grid or list DTOs. Writes map a SpecializationDto to
 * a new entity, stage it on the repository and persist it with a single Commit. Before each write,
 * LogData is copied onto the shared unit of work, so callers set it before calling Remove or Save.
 * GetNextSerial suggests a serial higher than every numeric serial already stored.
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
    public class SpecializationAppService : ISpecializationAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }
        public SpecializationAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<SpecializationGridDto> GetAll()
        {
            var dbData = _unitOfWork.SpecializationRepository.GetAll();
            return _mapper.Map<List<SpecializationGridDto>>(dbData);

        }
        /// <summary>
        /// The query stays unevaluated. Only when quick search is on and the text is non-empty is
        /// it narrowed to records whose Arabic_Name or Name contains the text. ToPagingResult then
        /// applies the paging request, and the resulting page is mapped to grid DTOs.
        /// </summary>
        public PagingResult<SpecializationGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.SpecializationRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf<Specialization>(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            PagingResult<Specialization> pagingResult = query.ToPagingResult(search.PagingRequest);

            return _mapper.Map<PagingResult<SpecializationGridDto>>(pagingResult);
        }

        /// <summary>
        /// When no record has this id, this throws CustomException with the NotExistdata message
        /// rather than returning null.
        /// </summary>
        public SpecializationListDto GetById(int id)
        {
            var dbData = _unitOfWork.SpecializationRepository.GetById(id);
            if (dbData != null)
            {
                return _mapper.Map<SpecializationListDto>(dbData);

            }
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<SpecializationListDto> GetList()
        {
            var dbData = _unitOfWork.SpecializationRepository.GetAll();
            return _mapper.Map<IList<SpecializationListDto>>(dbData);

        }
        public int Remove(int id)
        {
            // Passes this service's LogData to the unit of work before any change is staged, so
            // the Commit below runs with it.
            _unitOfWork.LogData = LogData;
            var dbData = _unitOfWork.SpecializationRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.SpecializationRepository.Remove(dbData);
            return _unitOfWork.Commit();
        }
        /// <summary>
        /// A null id inserts a new record; any value updates the record with that key. The returned
        /// int is whatever Commit reports.
        /// </summary>
        public int Save(SpecializationDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var dbData = _mapper.Map<SpecializationDto, Specialization>(model);
            if (!id.HasValue)
            {
                // The serial is checked for reuse only on insert; updates skip this check.
                // Example: if serials "1" and "2" exist, saving a new record with "2" throws, and
                // the message names "2".
                if (_unitOfWork.SpecializationRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }
                _unitOfWork.SpecializationRepository.Add(dbData);
            }
            else
            {
                // The key comes from id and not from the DTO, so Edit always targets the requested
                // record.
                dbData.SpecializationCode = id.GetValueOrDefault();
                _unitOfWork.SpecializationRepository.Edit(id.GetValueOrDefault(), dbData);
            }
            var result = _unitOfWork.Commit();

            // Runs after Commit so that the key the entity holds after saving reaches the caller's
            // DTO.
            model.SpecializationCode = dbData.SpecializationCode;

            return result;
        }

        /// <summary>
        /// Serials that do not parse as int are skipped, and the largest numeric one plus one is
        /// returned as text. Example: "3", "10" and "A7" give "11". With no numeric serials,
        /// DefaultIfEmpty supplies 0 and the result is "1".
        /// </summary>
        public string GetNextSerial()
        {
            return (_unitOfWork.SpecializationRepository.GetAll().Select(x => x.Serial)
                    .Where(s => int.TryParse(s, out _))
                    .Select(s => int.Parse(s))
                    .DefaultIfEmpty(0)
                    .Max() + 1)
                    .ToString();
        }

    }
}
