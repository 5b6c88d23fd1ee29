/*
 * Serves currency lookup records, which are keyed by a byte code and carry a Rate. Queries run
 * through the unit of work's currency repository, and most results are mapped by AutoMapper into
 * DTOs. The selection list is projected by hand so that each name shows its serial. Save and
 * Remove copy the caller's LogData onto the shared unit of work and then call Commit. Save rejects
 * a duplicate serial on insert, and GetNextSerial suggests the value after the highest numeric
 * serial.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.HR.AppServices;

public class CurrencyAppService : ICurrencyAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public CurrencyAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<CurrencyGridDto> GetAll()
    {
        var res = _unitOfWork.CurrencyRepository.GetAll();

        return _mapper.Map<List<CurrencyGridDto>>(res);
    }

    public PagingResult<CurrencyGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.CurrencyRepository.GetAllQueryable();


        // The filter is applied only with quick search on and non-empty text. It matches text
        // inside either name, or an exact serial.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                                  p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                            || p.Serial == search.SrchQuickSearch
                                  ).AsQueryable();
        }



        // The filtered query is paged by the caller's PagingRequest, and the page is then mapped
        // to grid DTOs.
        var agg = query.ToPagingResult(search.PagingRequest);
        return _mapper.Map<PagingResult<CurrencyGridDto>>(agg);
    }

    /// <summary>
    /// Keys are bytes, so valid codes lie between 0 and 255. A missing code throws CustomException
    /// with NotExistdata.
    /// </summary>
    public CurrencyDto GetById(byte id)
    {
        var result = _unitOfWork.CurrencyRepository.GetById(id);
        if (result != null)
            return _mapper.Map<CurrencyDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<CurrencyListDto> GetList()
    {
        // Only open currencies are listed, and each name gets its serial as a prefix: serial "2"
        // with name "Dollar" becomes "2 - Dollar". Rate is passed through for use in conversions.
        var currencysquery = _unitOfWork.CurrencyRepository.GetAllQueryable().Where(x => x.Closed == false).Select(s => new CurrencyListDto
        {
            CurrencyCode = s.CurrencyCode,
            Name = s.Serial + " - " + s.Name,
            Arabic_Name = s.Serial + " - " + s.Arabic_Name,
            Rate = s.Rate
        });
        var currencysResult = currencysquery.ToList();
        return currencysResult;
    }

    public int Remove(byte id)
    {
        // The audit data must be on the unit of work before Commit, so it is set before the
        // lookup.
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.CurrencyRepository.GetById(id);
        if (entity is null)
            throw new CustomException(HRCommonRes.NotExistdata);


        _unitOfWork.CurrencyRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(CurrencyDto model, byte? id)
    {
        _unitOfWork.LogData = LogData;
        var currency = _mapper.Map<CurrencyDto, Currency>(model);
        // A null id means insert, which first checks every stored serial and throws with the
        // serial in the message on a clash. A given id means edit: the key comes from the id, and
        // the serial is not rechecked.
        if (!id.HasValue)
        {
            if (_unitOfWork.CurrencyRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.CurrencyRepository.Add(currency);
        }
        else
        {
            currency.CurrencyCode = id.GetValueOrDefault();
            _unitOfWork.CurrencyRepository.Edit(id.GetValueOrDefault(), currency);
        }
        var hasAnyChanges = _unitOfWork.Commit();
        // This hands the committed code back through the model. After an insert, this is how the
        // caller learns the new key.
        model.CurrencyCode = currency.CurrencyCode;
        return hasAnyChanges;
    }

    public string GetNextSerial()
    {
        // Only serials that parse as whole numbers count. For "1", "4" and "X" the result is "5";
        // an empty table yields "1".
        var rs = (_unitOfWork.CurrencyRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty(0).Max() + 1).ToString();
        return rs;
    }
}
