/*
 * Serves bank account type lookup records. GetById returns the list DTO. Writes copy LogData onto
 * the unit of work and end in one Commit; an add rejects a serial already in use.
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

public class BankAccountTypeAppService : IBankAccountTypeAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public BankAccountTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<BankAccountTypeGridDto> GetAll()
    {
        return _mapper.Map<List<BankAccountTypeGridDto>>(_unitOfWork.BankAccountTypeRepository.GetAll());
    }

    public PagingResult<BankAccountTypeGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.BankAccountTypeRepository.GetAllQueryable();
        // With quick search on and non-empty text, a row matches when either name contains the text or
        // its serial equals it.
        query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                              p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                     || p.Serial == search.SrchQuickSearch);

        return _mapper.Map<PagingResult<BankAccountTypeGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public BankAccountTypeListDto GetById(int id)
    {
        var result = _unitOfWork.BankAccountTypeRepository.GetById(id);
        if (result != null)
            return _mapper.Map<BankAccountTypeListDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<BankAccountTypeListDto> GetList()
    {
        return _mapper.Map<List<BankAccountTypeListDto>>(_unitOfWork.BankAccountTypeRepository.GetAll());
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.BankAccountTypeRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.BankAccountTypeRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(BankAccountTypeDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _mapper.Map<BankAccountTypeDto, BankAccountType>(model);
        // A null id adds, after checking the serial is unused; an id edits that row,
        // with the key forced from the id.
        if (!id.HasValue)
        {
            if (_unitOfWork.BankAccountTypeRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.BankAccountTypeRepository.Add(entity);
        }
        else
        {
            entity.BankAccountTypeCode = id.Value;
            _unitOfWork.BankAccountTypeRepository.Edit(id.Value, entity);
        }
        var result = _unitOfWork.Commit();
        // The committed key goes back to the caller through the model.
        model.BankAccountTypeCode = entity.BankAccountTypeCode;
        return result;
    }

    public string GetNextSerial()
    {
        // The highest numeric serial plus one, as text; "1" when there is none.
        return (_unitOfWork.BankAccountTypeRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
    }
}
