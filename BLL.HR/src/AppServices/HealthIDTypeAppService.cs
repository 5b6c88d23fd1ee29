/*
 * Reads and writes health ID type records through the shared unit of work, and AutoMapper turns
 * entities into DTOs. Reads go straight to HealthIDTypeRepository. GetAllSearch narrows the
 * queryable by name text before paging, and GetList keeps only records not marked Closed. Remove
 * and Save both copy LogData onto the unit of work first, stage one change on the repository, then
 * call Commit once and return its result.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using BLL.HR._IAppServices;
using DAL.HR;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
namespace BLL.HR.AppServices
{

    public class HealthIDTypeAppService : IHealthIDTypeAppService, ILogData
    {

        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Log context supplied by the caller. Remove and Save hand it to the unit of work before
        /// committing, so it must be set before either of those calls.
        /// </summary>
        public LogData LogData { get; set; }

        public HealthIDTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            this._unitOfWork = unitOfWork;
            this._mapper = mapper;
        }

        public IList<HealthIDTypeGridDto> GetAll()
        {
            var obj = _unitOfWork.HealthIDTypeRepository.GetAll();

            return _mapper.Map<List<HealthIDTypeGridDto>>(obj);
        }

        public PagingResult<HealthIDTypeGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.HealthIDTypeRepository.GetAllQueryable();

            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Keeps records whose Arabic_Name or Name contains the text. With no quick-search
                // text, the whole set is paged unfiltered.
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var obj = query.ToPagingResult(request: search.PagingRequest);


            return _mapper.Map<PagingResult<HealthIDTypeGridDto>>(obj);
        }

        public HealthIDTypeDto GetById(int id)
        {
            var obj = _unitOfWork.HealthIDTypeRepository.GetById(id);
            if (obj != null) { return _mapper.Map<HealthIDTypeDto>(obj); }
            else { throw new CustomException(HRCommonRes.NotExistdata); }
        }

        public IList<HealthIDTypeListDto> GetList()
        {
            // ToList runs the Closed filter and materializes the rows before they are mapped to
            // list DTOs.
            var query = _unitOfWork.HealthIDTypeRepository.GetAllQueryable().Where(x => x.Closed == false).ToList();
            return _mapper.Map<IList<HealthIDTypeListDto>>(query);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // A missing id throws CustomException before anything is staged, so nothing is
            // committed.
            var saveObj = _unitOfWork.HealthIDTypeRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.HealthIDTypeRepository.Remove(saveObj);
            return _unitOfWork.Commit();

        }

        public int Save(HealthIDTypeDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var saveObj = _mapper.Map<HealthIDTypeDto, DAL.HR.Entities.HealthIDType>(model);
            if (id == null)
            {
                _unitOfWork.HealthIDTypeRepository.Add(saveObj);
            }
            else
            {
                // The key comes from id, not from the model, so an edit always targets the record
                // that id names.
                saveObj.HealthIDTypeCode = id.GetValueOrDefault();
                _unitOfWork.HealthIDTypeRepository.Edit(id.GetValueOrDefault(), saveObj);
            }
            var result = _unitOfWork.Commit();
            // Copies the key back onto the caller's model after Commit, so the caller can see the
            // key of an added record.
            model.HealthIDTypeCode = saveObj.HealthIDTypeCode;
            return result;
        }
    }
}
