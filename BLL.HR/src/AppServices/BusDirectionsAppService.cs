/*
 * Serves bus direction records through a unit of work and AutoMapper. Reads pull from
 * BusDirectionsRepository and return grid or list DTOs, with optional quick-search filtering and
 * paging. Remove and Save stage one change on the repository and persist it with Commit, first
 * handing the service's LogData to the unit of work. New records are inserted without any serial
 * lookup, and this service offers no next-serial suggestion.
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
    public class BusDirectionsAppService : IBusDirectionsAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }
        public BusDirectionsAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<BusDirectionsGridDto> GetAll()
        {
            var dbData = _unitOfWork.BusDirectionsRepository.GetAll();
            return _mapper.Map<List<BusDirectionsGridDto>>(dbData);

        }
        /// <summary>
        /// The Arabic_Name-or-Name contains filter applies only when quick search is enabled and
        /// the text is non-empty. The paging request is applied afterwards in either case, and the
        /// page is mapped to grid DTOs.
        /// </summary>
        public PagingResult<BusDirectionsGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.BusDirectionsRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf<BusDirections>(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            PagingResult<BusDirections> pagingResult = query.ToPagingResult(search.PagingRequest);

            return _mapper.Map<PagingResult<BusDirectionsGridDto>>(pagingResult);
        }

        /// <summary>
        /// Throws CustomException with the NotExistdata message when the id matches no record.
        /// </summary>
        public BusDirectionsListDto GetById(int id)
        {
            var dbData = _unitOfWork.BusDirectionsRepository.GetById(id);
            if (dbData != null)
            {
                return _mapper.Map<BusDirectionsListDto>(dbData);

            }
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<BusDirectionsListDto> GetList()
        {
            var dbData = _unitOfWork.BusDirectionsRepository.GetAll();
            return _mapper.Map<IList<BusDirectionsListDto>>(dbData);

        }
        public int Remove(int id)
        {
            // Set before staging the removal, so Commit has this service's LogData.
            _unitOfWork.LogData = LogData;
            // A missing record stops the method here, before Remove or Commit runs.
            var dbData = _unitOfWork.BusDirectionsRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.BusDirectionsRepository.Remove(dbData);
            return _unitOfWork.Commit();
        }
        /// <summary>
        /// A null id inserts the mapped entity as it is; a value updates that record. The return
        /// value is Commit's result.
        /// </summary>
        public int Save(BusDirectionsDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var dbData = _mapper.Map<BusDirectionsDto, BusDirections>(model);
            if (!id.HasValue)
            {
                _unitOfWork.BusDirectionsRepository.Add(dbData);
            }
            else
            {
                // The key is taken from id so that Edit writes to the requested record, whatever
                // DirectionCode the DTO carried.
                dbData.DirectionCode = id.GetValueOrDefault();
                _unitOfWork.BusDirectionsRepository.Edit(id.GetValueOrDefault(), dbData);
            }
            var result = _unitOfWork.Commit();

            // After Commit, the entity's DirectionCode is written back to model, so the caller
            // sees the saved record's key.
            model.DirectionCode = dbData.DirectionCode;
            return result;
        }




    }
}
