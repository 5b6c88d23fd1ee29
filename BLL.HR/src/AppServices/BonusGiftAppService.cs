/*
 * Serves bonus gift lookup records, the sibling of the bonus types. Writes copy LogData onto the
 * unit of work and end in one Commit; an add rejects a serial already in use.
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

public class BonusGiftAppService : IBonusGiftAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public BonusGiftAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<BonusGiftGridDto> GetAll()
    {
        return _mapper.Map<List<BonusGiftGridDto>>(_unitOfWork.BonusGiftRepository.GetAll());
    }

    public PagingResult<BonusGiftGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.BonusGiftRepository.GetAllQueryable();
        // With quick search on and non-empty text, a row matches when either name contains the text or
        // its serial equals it.
        query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                              p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                     || p.Serial == search.SrchQuickSearch);

        return _mapper.Map<PagingResult<BonusGiftGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public BonusGiftDto GetById(int id)
    {
        var result = _unitOfWork.BonusGiftRepository.GetById(id);
        if (result != null)
            return _mapper.Map<BonusGiftDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<BonusGiftListDto> GetList()
    {
        return _mapper.Map<List<BonusGiftListDto>>(_unitOfWork.BonusGiftRepository.GetAll());
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.BonusGiftRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.BonusGiftRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(BonusGiftDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _mapper.Map<BonusGiftDto, BonusGift>(model);
        // A null id adds, after checking the serial is unused; an id edits that row,
        // with the key forced from the id.
        if (!id.HasValue)
        {
            if (_unitOfWork.BonusGiftRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.BonusGiftRepository.Add(entity);
        }
        else
        {
            entity.BonusGiftCode = id.Value;
            _unitOfWork.BonusGiftRepository.Edit(id.Value, entity);
        }
        var result = _unitOfWork.Commit();
        // The committed key goes back to the caller through the model.
        model.BonusGiftCode = entity.BonusGiftCode;
        return result;
    }

    public string GetNextSerial()
    {
        // The highest numeric serial plus one, as text; "1" when there is none.
        return (_unitOfWork.BonusGiftRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
    }
}
