/*
 * Serves the subcontract groups (ContractGroupRepository) in the way of BusDirectionsAppService:
 * no serial, a null id adds and any other id edits that record.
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
    /// <summary>
    /// Remove and Save copy LogData onto the unit of work before touching the repository, so it
    /// must be set before either write.
    /// </summary>
    public class ContractGroupsAppService : IContractGroupsAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public ContractGroupsAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<SubContractGroupsGridDto> GetAll()
        {
            return _mapper.Map<List<SubContractGroupsGridDto>>(_unitOfWork.ContractGroupRepository.GetAll());
        }

        public PagingResult<SubContractGroupsGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.ContractGroupRepository.GetAllQueryable();
            // Quick text matches either name by substring, and the code is never matched. The
            // outer test and the WhereIf test are the same, so inside this branch the filter
            // always applies; without quick text, every record is paged.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            return _mapper.Map<PagingResult<SubContractGroupsGridDto>>(query.ToPagingResult(search.PagingRequest));
        }

        public SubContractGroupsDto GetById(int id)
        {
            // A missing id raises CustomException instead of returning null.
            var entity = _unitOfWork.ContractGroupRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            return _mapper.Map<SubContractGroupsDto>(entity);
        }

        public IList<SubContractGroupsListDto> GetList()
        {
            return _mapper.Map<IList<SubContractGroupsListDto>>(_unitOfWork.ContractGroupRepository.GetAll());
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // A missing id throws before anything is removed or committed.
            var entity = _unitOfWork.ContractGroupRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.ContractGroupRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(SubContractGroupsDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<SubContractGroupsDto, SubContractGroups>(model);
            // An add runs no duplicate check of any kind, so two groups with identical names can
            // both be saved.
            if (id == null)
            {
                _unitOfWork.ContractGroupRepository.Add(entity);
            }
            else
            {
                // The key comes from id, so the edit targets the requested record.
                entity.SubContractGroupCode = id.Value;
                _unitOfWork.ContractGroupRepository.Edit(id.Value, entity);
            }
            // Commit's return value is passed back unchanged as the method's result, after the key
            // is copied onto the model.
            var result = _unitOfWork.Commit();
            // Copied back after Commit so the caller's model carries the saved key.
            model.SubContractGroupCode = entity.SubContractGroupCode;
            return result;
        }
    }
}
