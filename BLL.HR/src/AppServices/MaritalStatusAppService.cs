/*
 * Serves marital-status lookup records, which are keyed by a byte code. Reads come from the unit
 * of work's marital status repository and are mapped to DTOs. The exception is the selection list,
 * which is projected directly so that each name carries its serial. Remove and Save put the
 * caller's LogData on the shared unit of work before committing. A new record is refused if its
 * serial is already used, and GetNextSerial proposes the next numeric serial.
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

public class MaritalStatusAppService : IMaritalStatusAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public MaritalStatusAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<MaritalStatusGridDto> GetAll()
    {
        var res = _unitOfWork.MaritalStatusRepository.GetAll();

        return _mapper.Map<List<MaritalStatusGridDto>>(res);
    }

    public PagingResult<MaritalStatusGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.MaritalStatusRepository.GetAllQueryable();


        // The search is applied only for quick search with text. Matches are name substrings or an
        // exact serial, so a partial serial only matches through a name.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                                  p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                            || p.Serial == search.SrchQuickSearch
                                  ).AsQueryable();
        }



        // The filtered query is paged by the request's PagingRequest and mapped to grid DTOs.
        var agg = query.ToPagingResult(search.PagingRequest);
        return _mapper.Map<PagingResult<MaritalStatusGridDto>>(agg);
    }

    public MaritalStatusDto GetById(byte id)
    {
        // The byte key limits codes to 0 through 255. An absent code throws CustomException with
        // NotExistdata.
        var result = _unitOfWork.MaritalStatusRepository.GetById(id);
        if (result != null)
            return _mapper.Map<MaritalStatusDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<MaritalStatusListDto> GetList()
    {
        // Closed statuses are dropped, and each label gets a serial prefix: serial "1" with name
        // "Single" gives "1 - Single". Both names get the same treatment.
        var maritalStatusesquery = _unitOfWork.MaritalStatusRepository.GetAllQueryable().Where(x => x.Closed == false).Select(s => new MaritalStatusListDto
        {
            MaritalCode = s.MaritalCode,
            Name = s.Serial + " - " + s.Name,
            Arabic_Name = s.Serial + " - " + s.Arabic_Name
        });
        var maritalStatusesResult = maritalStatusesquery.ToList();
        return maritalStatusesResult;
    }

    public int Remove(byte id)
    {
        // LogData is placed on the unit of work first, so the following Commit records it.
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.MaritalStatusRepository.GetById(id);
        if (entity is null)
            throw new CustomException(HRCommonRes.NotExistdata);


        _unitOfWork.MaritalStatusRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(MaritalStatusDto model, byte? id)
    {
        _unitOfWork.LogData = LogData;
        var maritalStatus = _mapper.Map<MaritalStatusDto, MaritalStatus>(model);
        // With no id the serial must be unused across all stored rows, or a CustomException naming
        // the serial is thrown. With an id the key is overwritten from the id, and the serial is
        // not checked.
        if (!id.HasValue)
        {
            if (_unitOfWork.MaritalStatusRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.MaritalStatusRepository.Add(maritalStatus);
        }
        else
        {
            maritalStatus.MaritalCode = id.GetValueOrDefault();
            _unitOfWork.MaritalStatusRepository.Edit(id.GetValueOrDefault(), maritalStatus);
        }
        var hasAnyChanges = _unitOfWork.Commit();
        // Copying the key after Commit lets an insert report its assigned code back through the
        // model.
        model.MaritalCode = maritalStatus.MaritalCode;
        return hasAnyChanges;
    }

    public string GetNextSerial()
    {
        // Serials that are not whole numbers are skipped, and the result is the highest remaining
        // serial plus one. For "2" and "5" it gives "6"; when none are numeric, DefaultIfEmpty's 0
        // gives "1".
        var rs = (_unitOfWork.MaritalStatusRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty(0).Max() + 1).ToString();
        return rs;
    }
}
