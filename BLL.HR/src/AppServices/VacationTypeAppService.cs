/*
 * Serves the vacation type lookup (byte codes) in the way of VacationCollectTypeAppService: Save
 * refuses a new serial that is already used, and GetNextSerial proposes the next one.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR.AppServices
{
    public class VacationTypeAppService : IVacationTypeAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Passed to the unit of work before Remove or Save make changes.
        /// </summary>
        public LogData LogData { get; set; }

        public VacationTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<VacationTypeGridDto> GetAll()
        {
            // Returns every vacation type as a grid row, without paging.
            return _mapper.Map<List<VacationTypeGridDto>>(_unitOfWork.VacationTypeRepository.GetAll());
        }

        public PagingResult<VacationTypeGridDto> GetAllSearch(QuickSearchDto search)
        {
            var query = _unitOfWork.VacationTypeRepository.GetAllQueryable();
            // Without quick search text, no filter applies and the page comes from all types. With
            // text, a type matches when its Arabic or other name contains the text.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            return _mapper.Map<PagingResult<VacationTypeGridDto>>(query.ToPagingResult(search.PagingRequest));
        }

        /// <summary>
        /// Vacation type codes are bytes. A code with no row throws CustomException.
        /// </summary>
        public VacationTypeDto GetById(byte id)
        {
            var entity = _unitOfWork.VacationTypeRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            return _mapper.Map<VacationTypeDto>(entity);
        }

        public IList<VacationTypeListDto> GetList()
        {
            // Reads the same rows as GetAll, mapped to list DTOs.
            return _mapper.Map<IList<VacationTypeListDto>>(_unitOfWork.VacationTypeRepository.GetAll());
        }

        public int Remove(byte id)
        {
            _unitOfWork.LogData = LogData;
            // The lookup guards the removal, so a missing code throws before Commit is reached.
            var entity = _unitOfWork.VacationTypeRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.VacationTypeRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// id chooses the path: null adds, and a byte value edits the type with that code.
        /// </summary>
        public int Save(VacationTypeDto model, byte? id)
        {
            _unitOfWork.LogData = LogData;
            var entity = _mapper.Map<VacationTypeDto, VacationType>(model);
            if (id == null)
            {
                // The uniqueness test runs only on the add path. A type with serial 12 cannot be
                // added while another type holds 12.
                if (_unitOfWork.VacationTypeRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }
                _unitOfWork.VacationTypeRepository.Add(entity);
            }
            else
            {
                // The key comes from id, so the edit targets the requested record.
                entity.VacationCode = id.Value;
                _unitOfWork.VacationTypeRepository.Edit(id.Value, entity);
            }
            var result = _unitOfWork.Commit();
            // Copied back after Commit so the caller's model carries the saved key.
            model.VacationCode = entity.VacationCode;
            return result;
        }

        public string GetNextSerial()
        {
            // The largest numeric serial plus one, as text: a maximum of 41 gives "42".
            return (_unitOfWork.VacationTypeRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
        }
    }
}
