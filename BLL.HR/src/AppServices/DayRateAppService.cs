/*
 * Serves day rate lookup records, keyed by a byte code. The label list shows each name after its
 * serial. Writes copy LogData onto the unit of work and end in one Commit; an add rejects a serial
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

public class DayRateAppService : IDayRateAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public DayRateAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<DayRateGridDto> GetAll()
    {
        return _mapper.Map<List<DayRateGridDto>>(_unitOfWork.DayRateRepository.GetAll());
    }

    public PagingResult<DayRateGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.DayRateRepository.GetAllQueryable();
        // With quick search on and non-empty text, a row matches when either name contains the text or
        // its serial equals it.
        query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                              p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                     || p.Serial == search.SrchQuickSearch);

        return _mapper.Map<PagingResult<DayRateGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public DayRateDto GetById(byte id)
    {
        var result = _unitOfWork.DayRateRepository.GetById(id);
        if (result != null)
            return _mapper.Map<DayRateDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<DayRateListDto> GetList()
    {
        return _mapper.Map<List<DayRateListDto>>(_unitOfWork.DayRateRepository.GetAll());
    }

    public int Remove(byte id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.DayRateRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.DayRateRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(DayRateDto model, byte? id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _mapper.Map<DayRateDto, DayRate>(model);
        // A null id adds, after checking the serial is unused; an id edits that row,
        // with the key forced from the id.
        if (!id.HasValue)
        {
            if (_unitOfWork.DayRateRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.DayRateRepository.Add(entity);
        }
        else
        {
            entity.DayRateCode = id.Value;
            _unitOfWork.DayRateRepository.Edit(id.Value, entity);
        }
        var result = _unitOfWork.Commit();
        // The committed key goes back to the caller through the model.
        model.DayRateCode = entity.DayRateCode;
        return result;
    }

    public string GetNextSerial()
    {
        // The highest numeric serial plus one, as text; "1" when there is none.
        return (_unitOfWork.DayRateRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
    }

    public IList<DayRateListDto> GetDayRateLabelList()
    {
        // Same list DTO as GetList, but each name carries its serial: serial "2" with name "Daily"
        // becomes "2 - Daily".
        return _unitOfWork.DayRateRepository.GetAllQueryable().Select(s => new DayRateListDto
        {
            DayRateCode = s.DayRateCode,
            Serial = s.Serial,
            Name = s.Serial + " - " + s.Name,
            Arabic_Name = s.Serial + " - " + s.Arabic_Name
        }).ToList();
    }
}
