/*
 * Manages health insurance types together with their family coverage rows, which each type entity
 * holds in HealthInsuranceFamilyNavigation. Reads and paging follow the same pattern as the other
 * reference services, and GetList is limited to records not marked Closed. Writes touch two
 * repositories, HealthInsuranceTypesRepository and HealthInsuranceFamilyRepository. They stage
 * every change before a single Commit, so a type and its family rows are saved or deleted
 * together.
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
    public class HealthInsuranceTypeAppService : IHealthInsuranceTypeAppService, ILogData
    {

        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public HealthInsuranceTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            this._unitOfWork = unitOfWork;
            this._mapper = mapper;
        }

        public IList<HealthInsuranceTypeGridDto> GetAll()
        {
            var obj = _unitOfWork.HealthInsuranceTypesRepository.GetAll();

            return _mapper.Map<List<HealthInsuranceTypeGridDto>>(obj);
        }

        public PagingResult<HealthInsuranceTypeGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.HealthInsuranceTypesRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var obj = query.ToPagingResult(request: search.PagingRequest);


            return _mapper.Map<PagingResult<HealthInsuranceTypeGridDto>>(obj);
        }

        public HealthInsuranceTypeDto GetById(int id)
        {
            var obj = _unitOfWork.HealthInsuranceTypesRepository.GetById(id);
            if (obj != null) { return _mapper.Map<HealthInsuranceTypeDto>(obj); }
            else { throw new CustomException(HRCommonRes.NotExistdata); }
        }

        public IList<HealthInsuranceTypeListDto> GetList()
        {
            var query = _unitOfWork.HealthInsuranceTypesRepository.GetAllQueryable().Where(x => x.Closed == false).ToList();
            return _mapper.Map<IList<HealthInsuranceTypeListDto>>(query);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var saveObj = _unitOfWork.HealthInsuranceTypesRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            // Family rows are staged for removal before their parent type, and both go into the
            // same Commit.
            _unitOfWork.HealthInsuranceFamilyRepository.RemoveRange(saveObj.HealthInsuranceFamilyNavigation.ToList());
            _unitOfWork.HealthInsuranceTypesRepository.Remove(saveObj);

            return _unitOfWork.Commit();

        }

        public int Save(HealthInsuranceTypeDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            // The family rows to save are read from the mapped entity's navigation collection.
            var saveObj = _mapper.Map<HealthInsuranceTypeDto, DAL.HR.Entities.HealthInsuranceTypes>(model);
            if (id == null)
            {
                _unitOfWork.HealthInsuranceTypesRepository.Add(saveObj);
                // On add, the rows in the navigation are also passed to AddRange; their type code
                // is not set here.
                if (saveObj.HealthInsuranceFamilyNavigation.Count() > 0)
                {
                    _unitOfWork.HealthInsuranceFamilyRepository.AddRange(saveObj.HealthInsuranceFamilyNavigation);
                }
            }
            else
            {
                saveObj.HealthInsuranceTypeCode = id.GetValueOrDefault();
                _unitOfWork.HealthInsuranceTypesRepository.Edit(id.GetValueOrDefault(), saveObj);
                // On edit, the stored family rows are replaced only when the incoming list has
                // entries. An empty list leaves the existing rows as they are.
                if (saveObj.HealthInsuranceFamilyNavigation.Count() > 0)
                {
                    foreach (var detail in saveObj.HealthInsuranceFamilyNavigation)
                    {
                        // Each incoming row is pointed at the edited type's code, which was taken
                        // from id.
                        detail.HealthInsuranceTypeCode = saveObj.HealthInsuranceTypeCode;
                    }
                    // Loads all family rows through GetAll and keeps those whose type code equals
                    // id. For example, editing type 7 with stored rows A and B and incoming row C
                    // removes A and B, then adds C with type code 7.
                    _unitOfWork.HealthInsuranceFamilyRepository.RemoveRange(_unitOfWork.HealthInsuranceFamilyRepository.GetAll().Where(x => x.HealthInsuranceTypeCode == id).ToList());
                    _unitOfWork.HealthInsuranceFamilyRepository.AddRange(saveObj.HealthInsuranceFamilyNavigation);
                }
            }
            var result = _unitOfWork.Commit();
            // Only the type's key is copied back onto the model; the family rows are not.
            model.HealthInsuranceTypeCode = saveObj.HealthInsuranceTypeCode;
            return result;
        }
    }
}
