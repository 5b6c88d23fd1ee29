/*
 * Serves city lookup records, and lists the group bus directions. Writes copy LogData onto the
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

public class CitiesAppService : ICitiesAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public CitiesAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<CitiesGridDto> GetAll()
    {
        return _mapper.Map<List<CitiesGridDto>>(_unitOfWork.CitiesRepository.GetAll());
    }

    public PagingResult<CitiesGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.CitiesRepository.GetAllQueryable();
        // With quick search on and non-empty text, a row matches when either name contains the text or
        // its serial equals it.
        query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                              p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                     || p.Serial == search.SrchQuickSearch);

        return _mapper.Map<PagingResult<CitiesGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public CitiesDto GetById(int id)
    {
        var result = _unitOfWork.CitiesRepository.GetById(id);
        if (result != null)
            return _mapper.Map<CitiesDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<CitiesListDto> GetList()
    {
        return _mapper.Map<List<CitiesListDto>>(_unitOfWork.CitiesRepository.GetAll());
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.CitiesRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.CitiesRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(CitiesDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _mapper.Map<CitiesDto, Cities>(model);
        // A null id adds, after checking the serial is unused; an id edits that row,
        // with the key forced from the id.
        if (!id.HasValue)
        {
            if (_unitOfWork.CitiesRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.CitiesRepository.Add(entity);
        }
        else
        {
            entity.CityCode = id.Value;
            _unitOfWork.CitiesRepository.Edit(id.Value, entity);
        }
        var result = _unitOfWork.Commit();
        // The committed key goes back to the caller through the model.
        model.CityCode = entity.CityCode;
        return result;
    }

    public string GetNextSerial()
    {
        // The highest numeric serial plus one, as text; "1" when there is none.
        return (_unitOfWork.CitiesRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
    }

    public IList<Models.HR.BasicData.GroupBusDirectionListDto> GetGroupBusDirectionAll()
    {
        // Every group bus direction, with no paging.
        return _mapper.Map<List<Models.HR.BasicData.GroupBusDirectionListDto>>(_unitOfWork.GroupBusDirectionRepository.GetAll());
    }
}
