/*
 * Serves the staff restaurant lookup list, keyed by int codes rather than bytes. Reads come from
 * the unit of work's RestaurantRepository and are mapped by AutoMapper. Remove and Save stage a
 * change and commit it through the same unit of work after copying LogData onto it. GetAll yields
 * full RestaurantDto records, whereas GetList and the paged search yield the lighter
 * RestaurantListDto.
 */
using AutoMapper;
using DAL.HR;
using DAL.HR.Entities;
using DAL.HR.IRepositories;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Linq;

namespace BLL.HR.AppServices
{

    public class RestaurantAppService : HR._IAppServices.IRestaurantAppService, HR._IAppServices.ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public RestaurantAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<RestaurantDto> GetAll()
        {
            var dataSource = _unitOfWork.RestaurantRepository.GetAll();
            return _mapper.Map<List<RestaurantDto>>(dataSource);
        }

        public PagingResult<RestaurantListDto> GetAllSearch(QuickSearchDto search)
        {
            var dataSource = _unitOfWork.RestaurantRepository.GetAllQueryable();

            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {

                // Filtering applies only with quick search enabled and non-empty text, matching
                // the text inside Arabic_Name or Name.
                dataSource = dataSource.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                                                                                                       || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var dataResult = dataSource.ToPagingResult(search.PagingRequest);

            return _mapper.Map<PagingResult<RestaurantListDto>>(dataResult);
        }

        /// <summary>
        /// Throws CustomException with the not-exist message instead of returning null when the
        /// code is unknown.
        /// </summary>
        public RestaurantDto GetById(int id)
        {
            var restaurant = _unitOfWork.RestaurantRepository.GetById(id);
            if (restaurant != null)
            {
                return _mapper.Map<RestaurantDto>(restaurant);
            }
            throw new CustomException(HRCommonRes.NotExistdata);
        }
        public IList<RestaurantListDto> GetList()
        {
            var dataSource = _unitOfWork.RestaurantRepository.GetAll();
            return _mapper.Map<IList<RestaurantListDto>>(dataSource);
        }
        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var restaurant = _unitOfWork.RestaurantRepository.GetById(id);
            _ = restaurant ?? throw new CustomException(HRCommonRes.NotExistdata);

            // Removal is only staged here; nothing reaches the store until Commit, whose integer
            // result is returned.
            _unitOfWork.RestaurantRepository.Remove(restaurant);
            return _unitOfWork.Commit();
        }
        /// <summary>
        /// For an update the id overrides whatever code the model carries, so the edit always
        /// targets the row named by id. After Commit the entity's code is written back to the
        /// model.
        /// </summary>
        public int Save(RestaurantDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var newData = _mapper.Map<RestaurantDto, Restaurant>(model);
            if (id == null)
            {
                _unitOfWork.RestaurantRepository.Add(newData);
            }
            else
            {
                newData.RestaurantCode = (int)id;
                _unitOfWork.RestaurantRepository.Edit((int)id, newData);
            }
            var Result = _unitOfWork.Commit();
            model.RestaurantCode = newData.RestaurantCode;
            return Result;
        }
    }
}
