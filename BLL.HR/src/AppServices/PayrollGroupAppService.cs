/*
 * Handles payroll group records for the application, reading and changing them through the shared
 * unit of work and converting between entities and DTOs with AutoMapper. Reads return full grid
 * lists, filtered and paged grid pages, single records, or only the open groups. Save and Remove
 * first hand the caller's LogData to the unit of work, change one entity, and commit once. A new
 * group must have an unused serial, and GetNextSerial suggests the number after the highest
 * numeric serial.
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
    public class PayrollGroupAppService : IPayrollGroupAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Set by the caller before Save or Remove, which pass it to the unit of work ahead of the
        /// commit.
        /// </summary>
        public LogData LogData { get; set; }

        public PayrollGroupAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<PayrollGroupGridDto> GetAll()
        {
            var res = _unitOfWork.PayrollGroupRepository.GetAll();
            return _mapper.Map<List<PayrollGroupGridDto>>(res);
        }

        public PagingResult<PayrollGroupGridDto> GetAllSearch(QuickSearchDto search)
        {
            var rows = _unitOfWork.PayrollGroupRepository.GetAllQueryable();

            // With quick search off or an empty term, every row goes to paging. Otherwise a row
            // matches when either name contains the term or its serial equals it exactly, so "12"
            // finds serial "12" but not "120".
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                rows = rows
                    .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                        p => p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                             p.Name.Contains(search.SrchQuickSearch) || p.Serial == search.SrchQuickSearch)
                    .AsQueryable();
            }
            var pagingRows = rows.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<PayrollGroupGridDto>>(pagingRows);
        }

        public PayrollGroupDto GetById(int id)
        {
            var result = _unitOfWork.PayrollGroupRepository.GetById(id);
            if (result != null)
            {
                return _mapper.Map<PayrollGroupDto>(result);
            }

            throw new CustomException(HRCommonRes.NotExistdata);
        }

        public IList<PayrollGroupListDto> GetList()
        {
            // Only groups whose Closed flag is false are listed here, while GetAll also includes
            // closed ones.
            var result = _unitOfWork.PayrollGroupRepository.GetAllQueryable().Where(x => x.Closed == false);
            return _mapper.Map<IList<PayrollGroupListDto>>(result);
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var _payrollGroup = _unitOfWork.PayrollGroupRepository.GetById(id);
            if (_payrollGroup == null)
                throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.PayrollGroupRepository.Remove(_payrollGroup);
            return _unitOfWork.Commit();
        }

        public int Save(PayrollGroupDto model, int? id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<PayrollGroupDto, PayrollGroup>(model);
            if (id == null)
            {
                // The unused-serial rule is checked only when adding, so an edit keeps whatever
                // serial the model brings.
                if (_unitOfWork.PayrollGroupRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }

                _unitOfWork.PayrollGroupRepository.Add(entity);
            }
            else
            {
                // The id argument overrides any code in the model, so the edit targets the record
                // with that key.
                entity.PayrollGroupCode = id.GetValueOrDefault();
                _unitOfWork.PayrollGroupRepository.Edit(id.GetValueOrDefault(), entity);
            }
            var result = _unitOfWork.Commit();
            // Copied back after Commit so the caller's model holds the entity's code once saved,
            // including a new group's.
            model.PayrollGroupCode = entity.PayrollGroupCode;

            return result;
        }

        #region Methods AppService

        public string GetNextSerial()
        {
            // Non-numeric serials are skipped. For serials "3", "10" and "A7" the maximum is 10
            // and "11" is returned, and with no numeric serial the default 0 gives "1".
            var maxSerial = _unitOfWork.PayrollGroupRepository.GetAll()
                .Select(x => x.Serial)
                .Where(s => int.TryParse(s, out int v))
                .Select(s => int.Parse(s))
                .DefaultIfEmpty(0)
                .Max();

            return (maxSerial + 1).ToString();
        }

        /// <summary>
        /// True means the serial is already taken, which is the same test Save applies to new
        /// groups.
        /// </summary>
        public bool CheckSerial(string serial)
        {
            return _unitOfWork.PayrollGroupRepository.GetAll().Any(p => p.Serial == serial);
        }

        #endregion Methods AppService
    }
}
