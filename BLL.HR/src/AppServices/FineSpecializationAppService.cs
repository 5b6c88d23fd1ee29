/*
 * Keeps the fine specialization list through the shared unit of work, with AutoMapper turning
 * entities into grid, list and edit DTOs. Reads go straight to the repository. Save and Remove
 * first copy the caller's LogData into the unit of work and then call Commit once, so one commit
 * covers each change. A new record whose serial already exists is refused, and GetNextSerial
 * suggests a serial one above the highest numeric serial.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using SharedKernel.Global.Dto;
using Models.HR;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using Models.HR.Resource;

namespace BLL.HR.AppServices
{
    public class FineSpecializationAppService : IFineSpecializationAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Set by the caller before Save or Remove, because both pass it to the unit of work ahead
        /// of Commit.
        /// </summary>
        public LogData LogData { get; set; }

        public FineSpecializationAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<FineSpecializationGridDto> GetAll()
        {
            return _mapper.Map<List<FineSpecializationGridDto>>(_unitOfWork.FineSpecializationRepository.GetAll());
        }

        public PagingResult<FineSpecializationGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.FineSpecializationRepository.GetAllQueryable();
            // The filter applies only when quick search is on and the text is not empty, and a
            // match on either Arabic_Name or Name is enough. Paging runs after the filter.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                p => p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            var queryResult = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<FineSpecializationGridDto>>(queryResult);
        }

        public FineSpecializationListDto GetById(int id)
        {
            var entity = _unitOfWork.FineSpecializationRepository.GetById(id);
            if (entity != null)
            {
                return _mapper.Map<FineSpecializationListDto>(entity);
            }
            else
            {
                throw new CustomException(HRCommonRes.NotExistdata);
            }
        }

        public IList<FineSpecializationListDto> GetList()
        {
            // Only rows with Closed set to false are kept, while GetAll maps every row.
            var entity = _unitOfWork.FineSpecializationRepository.GetAllQueryable().Where(x => x.Closed == false).ToList();
            return _mapper.Map<IList<FineSpecializationListDto>>(entity);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.FineSpecializationRepository.GetById(id);
            if (entity == null)
            {
                throw new CustomException(HRCommonRes.NotExistdata);
            }
            _unitOfWork.FineSpecializationRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(FineSpecializationDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<FineSpecializationDto, DAL.HR.Entities.FineSpecialization>(model);
            // A null id means insert. Only inserts check the serial, so an edit is saved without
            // any serial check.
            if (id == null)
            {
                // check for dulicate serial inserted before
                var record = _unitOfWork.FineSpecializationRepository.GetAll().Any(p => p.Serial == model.Serial);
                if (record == true)
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

                }
                _unitOfWork.FineSpecializationRepository.Add(entity);
            }
            else
            {
                // The key is taken from id and not from the model, so the edit goes to the
                // requested row even when the model's code differs.
                entity.FineSpecializationCode = (int)id;
                _unitOfWork.FineSpecializationRepository.Edit((int)id, entity);
            }

            var val = _unitOfWork.Commit();
            model.FineSpecializationCode = entity.FineSpecializationCode;
            return val;
        }

        public string GetNextSerial()
        {
            // Serials that do not parse as int are skipped, and DefaultIfEmpty gives 0 when none
            // parse. For serials "3", "7" and "A1" the result is "8", and with no numeric serials
            // it is "1".
            return (_unitOfWork.FineSpecializationRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty().Max() + 1).ToString();
        }
    }
}
