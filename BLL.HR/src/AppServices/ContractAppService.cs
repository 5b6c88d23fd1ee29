/*
 * Serves contract type lookup records, keyed by a byte code. Employees and contract renewals refer
 * to these codes. Writes copy LogData onto the unit of work and end in one Commit; an add rejects
 * a serial already in use.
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

public class ContractAppService : IContractAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public ContractAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<ContractGridDto> GetAll()
    {
        return _mapper.Map<List<ContractGridDto>>(_unitOfWork.ContractRepository.GetAll());
    }

    public PagingResult<ContractGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.ContractRepository.GetAllQueryable();
        // With quick search on and non-empty text, a row matches when either name contains the text or
        // its serial equals it.
        query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                              p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                     || p.Serial == search.SrchQuickSearch);

        return _mapper.Map<PagingResult<ContractGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public ContractDto GetById(byte id)
    {
        var result = _unitOfWork.ContractRepository.GetById(id);
        if (result != null)
            return _mapper.Map<ContractDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<ContractListDto> GetList()
    {
        return _mapper.Map<List<ContractListDto>>(_unitOfWork.ContractRepository.GetAll());
    }

    public int Remove(byte id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.ContractRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.ContractRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(ContractDto model, byte? id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _mapper.Map<ContractDto, Contract>(model);
        // A null id adds, after checking the serial is unused; an id edits that row,
        // with the key forced from the id.
        if (!id.HasValue)
        {
            if (_unitOfWork.ContractRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.ContractRepository.Add(entity);
        }
        else
        {
            entity.ContractCode = id.Value;
            _unitOfWork.ContractRepository.Edit(id.Value, entity);
        }
        var result = _unitOfWork.Commit();
        // The committed key goes back to the caller through the model.
        model.ContractCode = entity.ContractCode;
        return result;
    }

    public byte GetNextSerial()
    {
        // The highest numeric serial plus one. The serial is a byte like the codes, so past 255
        // this throws OverflowException rather than wrapping to 0.
        return (byte)(_unitOfWork.ContractRepository.GetMaxSerialNumber(x => x.Serial) + 1);
    }
}
