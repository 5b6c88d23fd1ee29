/*
 * Serves insurer reference records through InsurerRepository, mapping them to DTOs with AutoMapper
 * everywhere except GetList. Search, fetch, remove and save follow the same unit-of-work pattern:
 * reads go straight to the repository, and writes copy LogData first and end with one Commit whose
 * result is returned. GetById takes a byte id, while Remove and Save take int.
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

    public class InsurerTypesAppService : IInsurerTypesAppService, ILogData
    {

        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public InsurerTypesAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            this._unitOfWork = unitOfWork;
            this._mapper = mapper;
        }

        public IList<InsurerGridDto> GetAll()
        {
            var obj = _unitOfWork.InsurerRepository.GetAll();

            return _mapper.Map<List<InsurerGridDto>>(obj);
        }

        public PagingResult<InsurerGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.InsurerRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Matches the text against Arabic_Name or Name with Contains. Without text, all
                // insurers are paged.
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var obj = query.ToPagingResult(request: search.PagingRequest);


            return _mapper.Map<PagingResult<InsurerGridDto>>(obj);
        }

        public InsurerListDto GetById(byte id)
        {
            var obj = _unitOfWork.InsurerRepository.GetById(id);
            if (obj != null) { return _mapper.Map<InsurerListDto>(obj); }
            else { throw new CustomException(HRCommonRes.NotExistdata); }
        }

        public IList<InsurerListDto> GetList()
        {
            // Builds the list DTOs by hand rather than through the mapper, prefixing both names
            // with the code, so code 3 with Name "Alpha" gives "3 - Alpha". ToList runs the Closed
            // filter first, so the concatenation happens in memory.
            return _unitOfWork.InsurerRepository.GetAllQueryable().Where(x => x.Closed == false).ToList().Select(s=>new InsurerListDto() {InsurerCode=s.InsurerCode, CentralCode=s.CentralCode, Name=s.InsurerCode.ToString()+" - "+s.Name, Arabic_Name=s.InsurerCode.ToString()+" - "+s.Arabic_Name}).ToList();
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // A missing id throws CustomException, and nothing is removed.
            var saveObj = _unitOfWork.InsurerRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.InsurerRepository.Remove(saveObj);

            return _unitOfWork.Commit();

        }

        public int Save(InsurerDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var saveObj = _mapper.Map<InsurerDto, DAL.HR.Entities.Insurer>(model);
            if (id == null)
            {
                _unitOfWork.InsurerRepository.Add(saveObj);
            }
            else
            {
                // On edit, the key is taken from id, overriding any code in the model.
                saveObj.InsurerCode = id.GetValueOrDefault();
                _unitOfWork.InsurerRepository.Edit(id.GetValueOrDefault(), saveObj);
            }
            var result = _unitOfWork.Commit();
            // The committed key goes back onto the model.
            model.InsurerCode = saveObj.InsurerCode;
            return result;
        }
    }
}
