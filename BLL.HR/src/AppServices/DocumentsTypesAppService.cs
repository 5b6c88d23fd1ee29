/*
 * Serves document type lookup records. GetById takes a byte and returns the list DTO, while Save
 * and Remove take int ids. Writes copy LogData onto the unit of work and end in one Commit; an add
 * rejects a serial already in use.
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

public class DocumentsTypesAppService : IDocumentsTypesAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public DocumentsTypesAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<DocumentsTypesGridDto> GetAll()
    {
        return _mapper.Map<List<DocumentsTypesGridDto>>(_unitOfWork.DocumentsTypesRepository.GetAll());
    }

    public PagingResult<DocumentsTypesGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.DocumentsTypesRepository.GetAllQueryable();
        // With quick search on and non-empty text, a row matches when either name contains the text or
        // its serial equals it.
        query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                              p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                     || p.Serial == search.SrchQuickSearch);

        return _mapper.Map<PagingResult<DocumentsTypesGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public DocumentsTypesListDto GetById(byte id)
    {
        var result = _unitOfWork.DocumentsTypesRepository.GetById(id);
        if (result != null)
            return _mapper.Map<DocumentsTypesListDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<DocumentsTypesListDto> GetList()
    {
        return _mapper.Map<List<DocumentsTypesListDto>>(_unitOfWork.DocumentsTypesRepository.GetAll());
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.DocumentsTypesRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.DocumentsTypesRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(DocumentsTypesDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _mapper.Map<DocumentsTypesDto, DocumentsTypes>(model);
        // A null id adds, after checking the serial is unused; an id edits that row,
        // with the key forced from the id.
        if (!id.HasValue)
        {
            if (_unitOfWork.DocumentsTypesRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.DocumentsTypesRepository.Add(entity);
        }
        else
        {
            entity.DocumentsTypesCode = id.Value;
            _unitOfWork.DocumentsTypesRepository.Edit(id.Value, entity);
        }
        var result = _unitOfWork.Commit();
        // The committed key goes back to the caller through the model.
        model.DocumentsTypesCode = entity.DocumentsTypesCode;
        return result;
    }

    public string GetNextSerial()
    {
        // The highest numeric serial plus one, as text; "1" when there is none.
        return (_unitOfWork.DocumentsTypesRepository.GetMaxSerialNumber(x => x.Serial) + 1).ToString();
    }
}
