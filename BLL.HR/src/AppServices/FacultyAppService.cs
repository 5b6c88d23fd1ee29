/*
 * Handles faculty records: listing, paged quick search, fetching, adding, editing and removing
 * them through the unit of work, with AutoMapper converting between entities and DTOs. Keys are
 * short values. Writes attach LogData before a single commit. Faculties have no serial, so there
 * is no uniqueness check and no serial suggestion.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR.AppServices
{
    public class FacultyAppService : IFacultyAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Save and Remove copy this onto the unit of work, so it must be set before they are
        /// called.
        /// </summary>
        public LogData LogData { get; set; }

        public FacultyAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<FacultyGridDto> GetAll()
        {
            var res = _unitOfWork.FacultyRepository.GetAll();
            return _mapper.Map<List<FacultyGridDto>>(res);
        }

        public PagingResult<FacultyGridDto> GetAllSearch(QuickSearchDto search)
        {
            var rows = _unitOfWork.FacultyRepository.GetAllQueryable();

            // Matching is by substring on the Arabic or other name only, because faculties have no
            // serial to compare. An empty or inactive term pages every row.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                rows = rows
                    .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                        p => p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                             p.Name.Contains(search.SrchQuickSearch))
                    .AsQueryable();
            }
            var pagingRows = rows.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<FacultyGridDto>>(pagingRows);
        }

        /// <summary>
        /// Returns the list DTO rather than FacultyDto. A missing id raises the not-found error.
        /// </summary>
        public FacultyListDto GetById(short id)
        {
            var result = _unitOfWork.FacultyRepository.GetById(id);
            if (result != null)
            {
                return _mapper.Map<FacultyListDto>(result);
            }

            throw new CustomException(HRCommonRes.NotExistdata);
        }

        /// <summary>
        /// Unlike the other reference lists, no closed filter is applied, so every faculty is
        /// returned.
        /// </summary>
        public IList<FacultyListDto> GetList()
        {
            var result = _unitOfWork.FacultyRepository.GetAll();
            return _mapper.Map<IList<FacultyListDto>>(result);
        }

        public int Remove(short id)
        {
            _unitOfWork.LogData = LogData;
            var faculty = _unitOfWork.FacultyRepository.GetById(id);
            // Nothing is staged when the faculty does not exist, so the error leaves the store
            // unchanged.
            if (faculty == null)
                throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.FacultyRepository.Remove(faculty);
            return _unitOfWork.Commit();
        }

        public int Save(FacultyDto model, short? id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<FacultyDto, Faculty>(model);
            if (id == null)
            {
                // Added without any duplicate check.
                _unitOfWork.FacultyRepository.Add(entity);
            }
            else
            {
                // The short id argument sets the key, so the edit replaces the faculty stored
                // under it.
                entity.FacultyCode = id.GetValueOrDefault();
                _unitOfWork.FacultyRepository.Edit(id.GetValueOrDefault(), entity);
            }
            var result = _unitOfWork.Commit();
            // Copied back after Commit so the caller receives the code of the saved entity,
            // including a newly added one.
            model.FacultyCode = entity.FacultyCode;

            return result;
        }
    }
}
