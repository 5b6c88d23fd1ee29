/*
 * Serves the religion lookup list. Reads go through the unit of work's ReligionRepository and are
 * mapped by AutoMapper into grid or detail DTOs. Remove and Save stage a change on the repository
 * and then call Commit on the same unit of work. Both writes first copy LogData onto the unit of
 * work, so the caller sets it before invoking either. A missing record surfaces as a
 * CustomException carrying the shared not-exist message, never as null.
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

    public class ReligionAppService : HR._IAppServices.IReligionAppService, HR._IAppServices.ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set by the caller before a write; Remove and Save hand it to the unit of work so the
        /// commit can carry it.
        /// </summary>
        public LogData LogData { get; set; }

        public ReligionAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<ReligionGridDto> GetAll()
        {
            var dataSource = _unitOfWork.ReligionRepository.GetAll();
            return _mapper.Map<List<ReligionGridDto>>(dataSource);
        }

        public PagingResult<ReligionGridDto> GetAllSearch(QuickSearchDto search)
        {
            var dataSource = _unitOfWork.ReligionRepository.GetAllQueryable();

            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                var validDate = DateTime.TryParseExact(search.SrchQuickSearch, "yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo,
                       System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime date);

                // With quick search on and non-empty text, only rows whose Arabic_Name or Name
                // contains the text are kept; otherwise the full queryable is paged unchanged.
                dataSource = dataSource.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                                                                                                       || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            // Paging runs on the query, and AutoMapper then turns the page of entities into a page
            // of grid DTOs.
            var dataResult = dataSource.ToPagingResult(search.PagingRequest);

            return _mapper.Map<PagingResult<ReligionGridDto>>(dataResult);
        }

        public ReligionDto GetById(byte id)
        {
            var religion = _unitOfWork.ReligionRepository.GetById(id);
            if (religion != null)
            {
                return _mapper.Map<ReligionDto>(religion);
            }
            throw new CustomException(HRCommonRes.NotExistdata);
        }
        public IList<ReligionDto> GetList()
        {
            var dataSource = _unitOfWork.ReligionRepository.GetAll();
            return _mapper.Map<IList<ReligionDto>>(dataSource);
        }
        public int Remove(byte id)
        {
            _unitOfWork.LogData = LogData;
            var religion = _unitOfWork.ReligionRepository.GetById(id);
            _ = religion ?? throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.ReligionRepository.Remove(religion);
            return _unitOfWork.Commit();
        }
        /// <summary>
        /// A null id means insert; a value means update of that key, which is stamped on the mapped
        /// entity so Edit targets that row.
        /// </summary>
        public int Save(ReligionDto model, byte? id)
        {
            _unitOfWork.LogData = LogData;
            var newData = _mapper.Map<ReligionDto, Religion>(model);
            if (id == null)
            {
                _unitOfWork.ReligionRepository.Add(newData);
            }
            else
            {
                newData.ReligionCode = (byte)id;
                _unitOfWork.ReligionRepository.Edit((byte)id, newData);
            }
            var Result = _unitOfWork.Commit();
            // Read after Commit so the caller's model receives the key the entity holds once the
            // change is saved.
            model.ReligionCode = newData.ReligionCode;
            return Result;
        }
    }
}
