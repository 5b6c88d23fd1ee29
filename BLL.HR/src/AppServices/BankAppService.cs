/*
 * Serves bank lookup records, keyed by a byte code, and the bank file designs a bank can export
 * with. Writes copy LogData onto the unit of work and end in one Commit; an add rejects a serial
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

public class BankAppService : IBankAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public BankAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<BankGridDto> GetAll()
    {
        return _mapper.Map<List<BankGridDto>>(_unitOfWork.BankRepository.GetAll());
    }

    public PagingResult<BankGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.BankRepository.GetAllQueryable();
        // With quick search on and non-empty text, a row matches when either name contains the text or
        // its serial equals it.
        query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                              p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                     || p.Serial == search.SrchQuickSearch);

        return _mapper.Map<PagingResult<BankGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public BankDto GetById(byte id)
    {
        var result = _unitOfWork.BankRepository.GetById(id);
        if (result != null)
            return _mapper.Map<BankDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<BankListDto> GetList()
    {
        return _mapper.Map<List<BankListDto>>(_unitOfWork.BankRepository.GetAll());
    }

    public int Remove(byte id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.BankRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.BankRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(BankDto model, byte? id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _mapper.Map<BankDto, Bank>(model);
        // A null id adds, after checking the serial is unused; an id edits that row,
        // with the key forced from the id.
        if (!id.HasValue)
        {
            if (_unitOfWork.BankRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.BankRepository.Add(entity);
        }
        else
        {
            entity.BankCode = id.Value;
            _unitOfWork.BankRepository.Edit(id.Value, entity);
        }
        var result = _unitOfWork.Commit();
        // The committed key goes back to the caller through the model.
        model.BankCode = entity.BankCode;
        return result;
    }

    public string GetNextSerial()
    {
        // The highest numeric serial plus one, as text; "1" when there is none.
        return (_unitOfWork.BankRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
    }

    public IList<BankFileDesignDto> GetBankFileDesign()
    {
        // A plain list with no paging or filter.
        return _mapper.Map<List<BankFileDesignDto>>(_unitOfWork.BankFileDesignRepository.GetAll());
    }
}
