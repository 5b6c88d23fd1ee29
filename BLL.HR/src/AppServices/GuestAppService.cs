/*
 * Serves guest lookup records, keyed by a byte code and without serials. GetById returns the list
 * DTO. Writes copy LogData onto the unit of work and end in one Commit.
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

public class GuestAppService : IGuestAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public GuestAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<GuestGridDto> GetAll()
    {
        return _mapper.Map<List<GuestGridDto>>(_unitOfWork.GuestRepository.GetAll());
    }

    public PagingResult<GuestGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.GuestRepository.GetAllQueryable();
        // With quick search on and non-empty text, a row matches when either name contains the text.
        query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                              p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch));

        return _mapper.Map<PagingResult<GuestGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public GuestListDto GetById(byte id)
    {
        var result = _unitOfWork.GuestRepository.GetById(id);
        if (result != null)
            return _mapper.Map<GuestListDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<GuestListDto> GetList()
    {
        return _mapper.Map<List<GuestListDto>>(_unitOfWork.GuestRepository.GetAll());
    }

    public int Remove(byte id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.GuestRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.GuestRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(GuestDto model, byte? id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _mapper.Map<GuestDto, Guest>(model);
        // A null id adds; an id edits that row,
        // with the key forced from the id.
        if (!id.HasValue)
        {
            _unitOfWork.GuestRepository.Add(entity);
        }
        else
        {
            entity.GuestCode = id.Value;
            _unitOfWork.GuestRepository.Edit(id.Value, entity);
        }
        var result = _unitOfWork.Commit();
        // The committed key goes back to the caller through the model.
        model.GuestCode = entity.GuestCode;
        return result;
    }
}
