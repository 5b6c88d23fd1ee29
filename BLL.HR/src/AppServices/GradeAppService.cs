/*
 * Keeps the grade list with the same flow as the other reference services. Repository reads are
 * mapped to DTOs. Writes pass LogData to the unit of work and end in a single Commit, whose return
 * value is passed back to the caller. New grades must carry an unused serial, and the next serial
 * is found from the numeric serials already stored.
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
    public class GradeAppService : IGradeAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public GradeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<GradeGridDto> GetAll()
        {
            return _mapper.Map<List<GradeGridDto>>(_unitOfWork.GradeRepository.GetAll());
        }

        public PagingResult<GradeGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.GradeRepository.GetAllQueryable();
            // Without quick search or search text, every grade is paged. Otherwise only names or
            // Arabic names that contain the text are paged.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                p => p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            var queryResult = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<GradeGridDto>>(queryResult);
        }

        public GradeListDto GetById(int id)
        {
            var entity = _unitOfWork.GradeRepository.GetById(id);
            if (entity != null)
            {
                return _mapper.Map<GradeListDto>(entity);
            }
            else
            {
                // A missing grade raises CustomException with the NotExistdata message. Callers
                // never receive null.
                throw new CustomException(HRCommonRes.NotExistdata);
            }
        }

        public IList<GradeListDto> GetList()
        {
            // Unlike the fine specialization list, no Closed filter is applied here, so every
            // grade is returned.
            var entity = _unitOfWork.GradeRepository.GetAll();
            return _mapper.Map<IList<GradeListDto>>(entity);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.GradeRepository.GetById(id);
            if (entity == null)
            {
                throw new CustomException(HRCommonRes.NotExistdata);
            }
            _unitOfWork.GradeRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(GradeDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<GradeDto, DAL.HR.Entities.Grade>(model);
            // The serial check runs only on insert. A duplicate raises CustomException with the
            // serial formatted into the message, and nothing is added.
            if (id == null)
            {
                // check for dulicate serial inserted before
                var record = _unitOfWork.GradeRepository.GetAll().Any(p => p.Serial == model.Serial);
                if (record == true)
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

                }
                _unitOfWork.GradeRepository.Add(entity);
            }
            else
            {
                entity.GradeCode = (int)id;
                _unitOfWork.GradeRepository.Edit((int)id, entity);
            }

            var val = _unitOfWork.Commit();
            // The code is copied back after Commit, so any value set while saving reaches the
            // caller through model.
            model.GradeCode = entity.GradeCode;
            return val;
        }

        public string GetNextSerial()
        {
            // For serials "12", "5" and "x" the maximum numeric serial is 12, so "13" is returned.
            // An empty table gives "1".
            return (_unitOfWork.GradeRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty().Max() + 1).ToString();
        }
    }
}
