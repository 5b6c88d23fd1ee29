/*
 * Serves the penalty categories lookup through the unit of work's repository and maps the results
 * to grid and list DTOs with AutoMapper. Reads return every category, one quick-search page, a
 * single category or only the open categories. Save and Remove hand LogData to the unit of work
 * and return the count from a single Commit. GetNextSerial proposes the next numeric serial for a
 * new category.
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
    public class PenaltyCategoriesService : IPenaltyCategoriesAppService, ILogData
    {
        public LogData LogData { get; set; }
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public PenaltyCategoriesService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<PenaltyCategoriesGridDto> GetAll()
        {
            var lists = _unitOfWork.PenaltyCategoriesRepository.GetAll();
            return _mapper.Map<List<PenaltyCategoriesGridDto>>(lists);
        }

        public PagingResult<PenaltyCategoriesGridDto> GetAllSearch(QuickSearchDto search)
        {
            // Filters only when quick search is on and the text is non-empty, and matches on the
            // Arabic or English name; serials are not searched.
            var query = _unitOfWork.PenaltyCategoriesRepository.GetAllQueryable().WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                                     p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                                     p.Name.Contains(search.SrchQuickSearch)
                                    );

            var result = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<PenaltyCategoriesGridDto>>(result);
        }

        public PenaltyCategoriesListDto GetById(int id)
        {
            var entity = _unitOfWork.PenaltyCategoriesRepository.GetById(id);
            // A missing id raises CustomException with the not-exist message.
            if (entity != null)
            {
                return _mapper.Map<PenaltyCategoriesListDto>(entity);
            };
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<PenaltyCategoriesListDto> GetList()
        {
            // Only categories whose Closed is exactly false are listed.
            var list = _unitOfWork.PenaltyCategoriesRepository.GetAllQueryable().Where(x => x.Closed == false).ToList();
            return _mapper.Map<IList<PenaltyCategoriesListDto>>(list);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // An unknown id throws before Remove, so nothing is committed.
            var entity = _unitOfWork.PenaltyCategoriesRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.PenaltyCategoriesRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(PenaltyCategoriesDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<PenaltyCategoriesDto, DAL.HR.Entities.PenaltyCategories>(model);
            if (!id.HasValue)
            {
                _unitOfWork.PenaltyCategoriesRepository.Add(entity);
            }
            else
            {
                // The key comes from id rather than from the mapped model, so the edit hits that
                // row.
                entity.PenaltyCategoryCode = id.Value;
                _unitOfWork.PenaltyCategoriesRepository.Edit(id.Value, entity);
            }

            var result = _unitOfWork.Commit();
            // Copied back after Commit so that a key given to a newly added category reaches the
            // caller.
            model.PenaltyCategoryCode = entity.PenaltyCategoryCode;
            return result;
        }

        public string GetNextSerial()
        {
            // Non-numeric serials are skipped and the highest numeric one is raised by one, so
            // "2", "7" and "X" give "8", and a list with no numeric serial gives "1".
            var serials = _unitOfWork.PenaltyCategoriesRepository.GetAll().Select(x => x.PenaltyCategoriesSerial)
                .Where(s => int.TryParse(s, out _))
                .Select(s => int.Parse(s))
                .DefaultIfEmpty(0)
                .Max();
            Int32 nextSerial = serials + 1;
            return nextSerial.ToString();
        }
    }
}
