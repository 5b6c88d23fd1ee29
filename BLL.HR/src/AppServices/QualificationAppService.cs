/*
 * Keeps the qualification list with the same unit-of-work pattern as the other reference services.
 * AutoMapper maps repository data to DTOs, and changes are saved with a single Commit after
 * LogData is handed over. GetById returns the full edit DTO rather than a list DTO, and
 * GetNextSerial relies on the repository's GetMaxSerialNumber instead of parsing serials here.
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
    public class QualificationAppService : IQualificationAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public QualificationAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<QualificationGridDto> GetAll()
        {
            return _mapper.Map<List<QualificationGridDto>>(_unitOfWork.QualificationRepository.GetAll());
        }

        public PagingResult<QualificationGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.QualificationRepository.GetAllQueryable();
            // Filtering happens only when quick search is on and text is given. A row matches when
            // either name field contains the text, and paging is applied to the filtered query.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                p => p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            var queryResult = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<QualificationGridDto>>(queryResult);
        }

        /// <summary>
        /// The result is a QualificationDto, the same type Save accepts, rather than the
        /// QualificationListDto used by GetList.
        /// </summary>
        public QualificationDto GetById(int id)
        {
            var entity = _unitOfWork.QualificationRepository.GetById(id);
            if (entity != null)
            {
                return _mapper.Map<QualificationDto>(entity);
            }
            else
            {
                // An unknown id raises CustomException with the NotExistdata message.
                throw new CustomException(HRCommonRes.NotExistdata);
            }
        }

        public IList<QualificationListDto> GetList()
        {
            var entity = _unitOfWork.QualificationRepository.GetAll();
            return _mapper.Map<IList<QualificationListDto>>(entity);
        }

        public int Remove(int id)
        {
            // LogData reaches the unit of work before Remove and Commit.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.QualificationRepository.GetById(id);
            if (entity == null)
            {
                throw new CustomException(HRCommonRes.NotExistdata);
            }
            _unitOfWork.QualificationRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(QualificationDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<QualificationDto, DAL.HR.Entities.Qualification>(model);
            // A null id inserts a new row after the duplicate-serial check. Any other id edits
            // that row with no serial check.
            if (id == null)
            {
                // check for dulicate serial inserted before
                var record = _unitOfWork.QualificationRepository.GetAll().Any(p => p.Serial == model.Serial);
                if (record == true)
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

                }
                _unitOfWork.QualificationRepository.Add(entity);
            }
            else
            {
                // Forcing the key from id means the edit targets the requested row whatever code
                // the model holds.
                entity.QualificationCode = (int)id;
                _unitOfWork.QualificationRepository.Edit((int)id, entity);
            }

            var val = _unitOfWork.Commit();
            // Copied after Commit so the caller's model carries the saved entity's code. The
            // method returns Commit's result.
            model.QualificationCode = entity.QualificationCode;
            return val;
        }

        public string GetNextSerial()
        {
            // The next serial is the repository's maximum serial plus one, returned as text, so a
            // maximum of 41 gives "42".
            return (_unitOfWork.QualificationRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
        }
    }
}
