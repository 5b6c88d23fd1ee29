/*
 * Keeps the language list through the shared unit of work. Entities are mapped to grid, list and
 * edit DTOs, and the search and paging helpers narrow and split the grid results. Remove and Save
 * hand the caller's LogData to the unit of work before their one Commit. Save also blocks a
 * repeated serial on insert, and GetNextSerial offers the next numeric serial as text.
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
    public class LanguageAppService : ILanguageAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public LanguageAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<LanguageGridDto> GetAll()
        {
            return _mapper.Map<List<LanguageGridDto>>(_unitOfWork.LanguageRepository.GetAll());
        }

        public PagingResult<LanguageGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.LanguageRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // The matching rule is text contained in Arabic_Name or Name. It is used only when
                // IsQuickSearch is true and SrchQuickSearch has text, and the filtered query is
                // then paged with the request's PagingRequest.
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                p => p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            var queryResult = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<LanguageGridDto>>(queryResult);
        }

        public LanguageListDto GetById(int id)
        {
            var entity = _unitOfWork.LanguageRepository.GetById(id);
            if (entity != null)
            {
                return _mapper.Map<LanguageListDto>(entity);
            }
            else
            {
                // GetById throws CustomException instead of returning null when the id is unknown.
                throw new CustomException(HRCommonRes.NotExistdata);
            }
        }

        public IList<LanguageListDto> GetList()
        {
            var entity = _unitOfWork.LanguageRepository.GetAll();
            return _mapper.Map<IList<LanguageListDto>>(entity);
        }

        public int Remove(int id)
        {
            // LogData is handed over before the lookup, so the unit of work already holds it when
            // Commit runs.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.LanguageRepository.GetById(id);
            if (entity == null)
            {
                // An unknown id throws before any removal is queued, so nothing is committed.
                throw new CustomException(HRCommonRes.NotExistdata);
            }
            _unitOfWork.LanguageRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        public int Save(LanguageDto model, int? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<LanguageDto, DAL.HR.Entities.Language>(model);
            // When id has a value the record is edited in place and its serial is not checked
            // against other rows.
            if (id == null)
            {
                // check for dulicate serial inserted before
                var record = _unitOfWork.LanguageRepository.GetAll().Any(p => p.Serial == model.Serial);
                if (record == true)
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

                }
                _unitOfWork.LanguageRepository.Add(entity);
            }
            else
            {
                entity.LanguageCode = (int)id;
                _unitOfWork.LanguageRepository.Edit((int)id, entity);
            }

            var val = _unitOfWork.Commit();
            // Assigned after Commit, so any code set while saving is returned to the caller
            // through model.
            model.LanguageCode = entity.LanguageCode;
            return val;
        }

        public string GetNextSerial()
        {
            // Non-numeric serials are ignored. For "1", "2" and "10", the value 10 is the maximum
            // and "11" is returned, and when no serial parses the result is "1".
            return (_unitOfWork.LanguageRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty().Max() + 1).ToString();
        }
    }
}
