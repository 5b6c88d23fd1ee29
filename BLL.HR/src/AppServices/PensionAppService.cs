/*
 * Handles pension scheme records in the same way as the other reference services. Queries go
 * through the unit of work's pension repository and results are mapped to grid, list or detail
 * DTOs. Writes attach LogData to the unit of work, stage one change and commit it. New schemes are
 * rejected when their serial already exists, and a next serial can be suggested.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR.AppServices
{
    public class PensionAppService : IPensionAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Must be set before Save or Remove if those changes are to carry it, because both copy it
        /// onto the unit of work.
        /// </summary>
        public LogData LogData { get; set; }

        public PensionAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<PensionGridDto> GetAll()
        {
            var res = _unitOfWork.PensionRepository.GetAll();
            return _mapper.Map<List<PensionGridDto>>(res);
        }

        public PagingResult<PensionGridDto> GetAllSearch(QuickSearchDto search)
        {
            var rows = _unitOfWork.PensionRepository.GetAllQueryable();

            // Search term matching is by substring on either name, or by exact match on the whole
            // serial. Without an active term, the full set is paged.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                rows = rows
                    .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                        p => p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                             p.Name.Contains(search.SrchQuickSearch) || p.Serial == search.SrchQuickSearch)
                    .AsQueryable();
            }
            var pagingRows = rows.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<PensionGridDto>>(pagingRows);
        }

        public PensionDto GetById(int id)
        {
            var result = _unitOfWork.PensionRepository.GetById(id);
            if (result != null)
            {
                return _mapper.Map<PensionDto>(result);
            }

            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<PensionListDto> GetList()
        {
            // Excludes closed schemes, so this list only offers schemes that are still open.
            var result = _unitOfWork.PensionRepository.GetAllQueryable().Where(x => x.Closed == false);
            return _mapper.Map<IList<PensionListDto>>(result);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            // A missing id raises the not-found error before anything is staged, so nothing is
            // committed.
            var pension = _unitOfWork.PensionRepository.GetById(id);
            if (pension == null)
                throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.PensionRepository.Remove(pension);
            return _unitOfWork.Commit();
        }

        public int Save(PensionDto model, int? id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<PensionDto, Pension>(model);
            if (id == null)
            {
                // The duplicate check runs only when adding. Edits skip it.
                if (_unitOfWork.PensionRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }

                _unitOfWork.PensionRepository.Add(entity);
            }
            else
            {
                // The key comes from the id argument, not from the model, before the mapped entity
                // replaces the stored one.
                entity.PensionCode = id.GetValueOrDefault();
                _unitOfWork.PensionRepository.Edit(id.GetValueOrDefault(), entity);
            }
            var result = _unitOfWork.Commit();
            // After Commit the entity's code is written back to the model, giving the caller the
            // key of a newly added scheme.
            model.PensionCode = entity.PensionCode;

            return result;
        }

        #region Methods AppService

        public string GetNextSerial()
        {
            // Serials that do not parse as integers are ignored. With "7" and "9" stored the
            // result is "10", and an empty table gives "1".
            var maxSerial = _unitOfWork.PensionRepository.GetAll()
                .Select(x => x.Serial)
                .Where(s => int.TryParse(s, out int v))
                .Select(s => int.Parse(s))
                .DefaultIfEmpty(0)
                .Max();

            return (maxSerial + 1).ToString();
        }

        #endregion Methods AppService
    }
}
