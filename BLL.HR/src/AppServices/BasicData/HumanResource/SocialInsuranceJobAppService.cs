/*
 * Provides create, read, update and delete for social insurance job records through the unit of
 * work's repository, with AutoMapper turning entities into grid, list or save DTOs. Reads return
 * mapped lists, a paged result with an optional quick search on the Arabic and English names, or
 * one record by its string code. Remove and Save first hand the caller's LogData to the unit of
 * work, then change the repository and Commit. Save chooses between add and edit by whether an id
 * was given, and copies the resulting code back onto the model.
 */
using DAL.HR;
using DAL.HR.Entities;
using AutoMapper;
using SharedKernel.Global.Dto;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using Models.HR;
using Models.HR.BasicData.HumanResource;
using Models.HR.Resource;
using BLL.HR._IAppServices;
using BLL.HR._IAppServices.BasicData.HumanResource;

namespace BLL.HR.AppServices.BasicData.HumanResource
{
    public class SocialInsuranceJobAppService : ISocialInsuranceJobAppService, ILogData
    {

        #region 0.0 Variables

        private readonly IMapper _mapper;
        /// <summary>
        /// Set from outside through ILogData; Remove and Save copy it onto the unit of work before
        /// any change so the commit carries it.
        /// </summary>
        public LogData LogData { get; set; }
        private readonly IUnitOfWork _unitOfWork;

        #endregion

        #region 0.1 MyRegion

        public SocialInsuranceJobAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        #region 1.0 Get

        public IList<SocialInsuranceJobGridDto> GetAll()
        {
            var list = _unitOfWork.SocialInsuranceJobRepository.GetAll();
            return _mapper.Map<List<SocialInsuranceJobGridDto>>(list);
        }

        /// <summary>
        /// The name filter is used only when IsQuickSearch is true and the text is non-empty; it
        /// keeps rows whose Arabic_Name or Name contains the text. For example, with IsQuickSearch
        /// false, every record is paged whatever SrchQuickSearch holds.
        /// </summary>
        public PagingResult<SocialInsuranceJobGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.SocialInsuranceJobRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                query = query.WhereIf(search.IsQuickSearch == true && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p =>
                        p.Arabic_Name.Contains(search.SrchQuickSearch!) ||
                        p.Name.Contains(search.SrchQuickSearch!)
                ).AsQueryable();
            // Paging is applied to the query after the filter, so the page is cut from the
            // matching rows only.
            var data = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<SocialInsuranceJobGridDto>>(data);
        }

        /// <summary>
        /// A missing record throws CustomException with the NotExistdata message instead of
        /// returning null.
        /// </summary>
        public SocialInsuranceJobListDto GetById(string id)
        {
            var entityDto = _unitOfWork.SocialInsuranceJobRepository.GetById(id);
            if (entityDto != null)
                return _mapper.Map<SocialInsuranceJobListDto>(entityDto);
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        /// <summary>
        /// Reads the same records as GetAll, but maps them to the list DTO rather than the grid
        /// DTO.
        /// </summary>
        public IList<SocialInsuranceJobListDto> GetList()
        {
            var list = _unitOfWork.SocialInsuranceJobRepository.GetAll();
            return _mapper.Map<IList<SocialInsuranceJobListDto>>(list);
        }

        #endregion

        #region 3.0 Setter

        public int Remove(string id)
        {
            _unitOfWork.LogData = this.LogData;
            // The null-coalescing throw stops a missing id before Remove is reached; the method
            // returns whatever Commit returns.
            var entity = _unitOfWork.SocialInsuranceJobRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.SocialInsuranceJobRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// A null or empty id means insert; otherwise the id is written over the mapped key, so
        /// Edit targets the record named by id even if the model carries another code.
        /// </summary>
        public int Save(SocialInsuranceJobDto model, string? id)
        {
            _unitOfWork.LogData = this.LogData;
            var entityDto = _mapper.Map<SocialInsuranceJobDto, SocialInsuranceJob>(model);

            if (string.IsNullOrEmpty(id))
            {
                // عمليه اضافة
                _unitOfWork.SocialInsuranceJobRepository.Add(entityDto);
            }
            else
            {
                // عملية تعديل
                entityDto.SocialInsuranceJobCode = id;
                _unitOfWork.SocialInsuranceJobRepository.Edit(id, entityDto);
            }

            var res = this._unitOfWork.Commit();
            // Runs after Commit, so the caller's model gets the entity's code as it stands after
            // saving.
            model.SocialInsuranceJobCode = entityDto.SocialInsuranceJobCode;
            return res;
        }
        #endregion
    }
}
