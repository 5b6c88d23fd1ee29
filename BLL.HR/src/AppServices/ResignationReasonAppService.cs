/*
 * Serves the resignation-reason lookup list through the unit of work's
 * ResignationReasonRepository. AutoMapper maps entities to DTOs everywhere except the paged
 * search, which builds its grid rows inside the query. Writes copy LogData onto the unit of work
 * before staging the change and calling Commit. GetNextSerial proposes a serial for a new record
 * from the current maximum. Looking up an absent code throws CustomException with the shared
 * not-exist message.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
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

    public class ResignationReasonAppService : HR._IAppServices.IResignationReasonAppService, HR._IAppServices.ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        public ResignationReasonAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<ResignationReasonGridDto> GetAll()
        {
            var dataSource = _unitOfWork.ResignationReasonRepository.GetAllQueryable().Include(p => p.GeneralTerminatedCodeNavigation);
            return _mapper.Map<List<ResignationReasonGridDto>>(dataSource);
        }

        public PagingResult<ResignationReasonGridDto> GetAllSearch(QuickSearchDto search)
        {
            var dataSource = _unitOfWork.ResignationReasonRepository.GetAllQueryable();

            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {

                dataSource = dataSource.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                                                                                                       || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }

            var dataList = dataSource.ToPagingResult(search.PagingRequest);

            // Rows are projected in the query before paging, so only the listed columns are read.
            // GeneralTerminatedReasonName takes the linked reason's Arabic_Name when the current
            // language is Arabic and its Name otherwise, prefixed by a space. It is empty when no
            // linked reason exists. Example: with Arabic as the current language and a linked
            // Arabic_Name of X, the value is " X".
            var dataResult = dataSource.Select(p => new ResignationReasonGridDto
            {
                ResignationCode = p.ResignationCode,
                Serial = p.Serial,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,
                NotCalculatedWithTurnover = p.NotCalculatedWithTurnover,
                Closed = p.Closed,
                GeneralTerminatedReasonName = p.GeneralTerminatedCodeNavigation != null ? ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.Arabic
                ? $" {p.GeneralTerminatedCodeNavigation.Arabic_Name}" : $" {p.GeneralTerminatedCodeNavigation.Name}" : String.Empty,

            }).ToPagingResult(search.PagingRequest);


            return dataResult;
        }
        public ResignationReasonSaveDto GetById(byte id)
        {
            var resignationReason = _unitOfWork.ResignationReasonRepository.GetById(id);
            if (resignationReason != null)
            {
                return _mapper.Map<ResignationReasonSaveDto>(resignationReason);
            }
            throw new CustomException(HRCommonRes.NotExistdata);
        }
        public IList<ResignationReasonListDto> GetList()
        {
            // Only reasons not marked Closed are offered in the selection list, unlike GetAll,
            // which returns every row.
            var dataSource = _unitOfWork.ResignationReasonRepository.GetAllQueryable().Where(x => x.Closed == false);
            return _mapper.Map<IList<ResignationReasonListDto>>(dataSource);
        }
        public int Remove(byte id)
        {
            _unitOfWork.LogData = LogData;
            var resignationReason = _unitOfWork.ResignationReasonRepository.GetById(id);
            // The discard assignment exists only to throw when the code is not found, before
            // anything is staged for removal.
            _ = resignationReason ?? throw new CustomException(HRCommonRes.NotExistdata);

            _unitOfWork.ResignationReasonRepository.Remove(resignationReason);
            return _unitOfWork.Commit();
        }
        /// <summary>
        /// The mapped entity is added when id is null. Otherwise the id is written into
        /// ResignationCode and passed to Edit. After Commit the entity's code is copied back onto
        /// the model.
        /// </summary>
        public int Save(ResignationReasonSaveDto model, byte? id)
        {
            _unitOfWork.LogData = LogData;
            var newData = _mapper.Map<ResignationReasonSaveDto, ResignationReason>(model);
            if (id == null)
            {
                _unitOfWork.ResignationReasonRepository.Add(newData);
            }
            else
            {
                newData.ResignationCode = (byte)id;
                _unitOfWork.ResignationReasonRepository.Edit((byte)id, newData);
            }
            var Result = _unitOfWork.Commit();
            model.ResignationCode = newData.ResignationCode;
            return Result;
        }
        /// <summary>
        /// Returns the highest stored Serial plus one as text; with a maximum of 12 the suggestion
        /// is "13".
        /// </summary>
        public string GetNextSerial()
        {
            var maxSerial = _unitOfWork.ResignationReasonRepository.GetMaxSerialNumber(x => x.Serial);
            int newSerial = maxSerial + 1;
            return newSerial.ToString();
        }


    }
}
