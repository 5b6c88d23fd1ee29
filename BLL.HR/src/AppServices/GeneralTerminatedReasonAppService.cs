/*
 * Serves the general termination reasons that group resignation reasons. GetById returns the list
 * DTO. Writes copy LogData onto the unit of work and end in one Commit; an add rejects a serial
 * already in use.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.HR.AppServices;

public class GeneralTerminatedReasonAppService : IGeneralTerminatedReasonAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public GeneralTerminatedReasonAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<GeneralTerminatedReasonGridDto> GetAll()
    {
        return _mapper.Map<List<GeneralTerminatedReasonGridDto>>(_unitOfWork.GeneralTerminatedReasonRepository.GetAll());
    }

    public PagingResult<GeneralTerminatedReasonGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.GeneralTerminatedReasonRepository.GetAllQueryable();
        // With quick search on and non-empty text, a row matches when either name contains the text or
        // its serial equals it.
        query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                              p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                     || p.Serial == search.SrchQuickSearch);

        return _mapper.Map<PagingResult<GeneralTerminatedReasonGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public GeneralTerminatedReasonListDto GetById(int id)
    {
        var result = _unitOfWork.GeneralTerminatedReasonRepository.GetById(id);
        if (result != null)
            return _mapper.Map<GeneralTerminatedReasonListDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<GeneralTerminatedReasonListDto> GetList()
    {
        return _mapper.Map<List<GeneralTerminatedReasonListDto>>(_unitOfWork.GeneralTerminatedReasonRepository.GetAll());
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.GeneralTerminatedReasonRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.GeneralTerminatedReasonRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(GeneralTerminatedReasonDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _mapper.Map<GeneralTerminatedReasonDto, GeneralTerminatedReason>(model);
        // A null id adds, after checking the serial is unused; an id edits that row,
        // with the key forced from the id.
        if (!id.HasValue)
        {
            if (_unitOfWork.GeneralTerminatedReasonRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.GeneralTerminatedReasonRepository.Add(entity);
        }
        else
        {
            entity.GeneralTerminatedCode = id.Value;
            _unitOfWork.GeneralTerminatedReasonRepository.Edit(id.Value, entity);
        }
        var result = _unitOfWork.Commit();
        // The committed key goes back to the caller through the model.
        model.GeneralTerminatedCode = entity.GeneralTerminatedCode;
        return result;
    }

    public string GetNextSerial()
    {
        // The highest numeric serial plus one, as text; "1" when there is none.
        return (_unitOfWork.GeneralTerminatedReasonRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
    }
}
