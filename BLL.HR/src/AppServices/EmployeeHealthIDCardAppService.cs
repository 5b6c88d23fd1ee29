/*
 * Keeps one health ID card per employee, keyed by employee code. Search either matches the quick
 * text or filters by employee code. Writes commit and then mirror the card into payroll when the
 * sync setting is on.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SyncWithPayRoll.HR;

namespace BLL.HR.AppServices;

/// <summary>
/// AutoMapper turns card DTOs into entities and back, and all reads and writes go through the unit
/// of work, onto which Save and Remove first copy LogData. Payroll is mirrored only after Commit
/// returns, so a commit that throws never reaches payroll. The employee code is the key used for
/// lookup, edit and removal.
/// </summary>
public class EmployeeHealthIDCardAppService : IEmployeeHealthIDCardAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public EmployeeHealthIDCardAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public EmployeeHealthIDCardDto GetById(int id)
    {
        // A missing card ends in CustomException, never in a null result.
        var card = _unitOfWork.EmployeeHealthIDCardRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<EmployeeHealthIDCardDto>(card);
    }

    public IList<EmployeeHealthIDCardGridDto> GetAll()
    {
        return _mapper.Map<List<EmployeeHealthIDCardGridDto>>(_unitOfWork.EmployeeHealthIDCardRepository.GetAll());
    }

    public PagingResult<EmployeeHealthIDCardGridDto> GetAllSearch(EmployeeHealthIDCardSearchDto search)
    {
        var query = _unitOfWork.EmployeeHealthIDCardRepository.GetAllQueryable();
        // Quick text wins: when it is set, SrchEmployeeCode is ignored. An employee code matches
        // when its digits contain the text, so "12" finds employee 312.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            query = query.Where(p => p.CardNumber.Contains(search.SrchQuickSearch) || p.IssuePlace.Contains(search.SrchQuickSearch) || p.EmployeeCode.ToString().Contains(search.SrchQuickSearch));
        else
            query = query.WhereIf(search.SrchEmployeeCode != null, p => p.EmployeeCode == search.SrchEmployeeCode);
        return _mapper.Map<PagingResult<EmployeeHealthIDCardGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    /// <summary>
    /// A null id adds the card of the model's employee; otherwise the card of employee id is edited.
    /// </summary>
    public int Save(EmployeeHealthIDCardSaveDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var card = _mapper.Map<EmployeeHealthIDCard>(model);
        if (id == null)
        {
            _unitOfWork.EmployeeHealthIDCardRepository.Add(card);
        }
        else
        {
            // The key comes from id, not the model, so the edit hits employee id's card even if
            // the model names another employee.
            card.EmployeeCode = id.Value;
            _unitOfWork.EmployeeHealthIDCardRepository.Edit(id.Value, card);
        }
        var result = _unitOfWork.Commit();
        // Hands the saved employee code back to the caller through the model.
        model.EmployeeCode = card.EmployeeCode;

        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncEmployeeHealthIDCardWithPayRoll.SyncWithPayRoll(card, id == null);
        return result;
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var card = _unitOfWork.EmployeeHealthIDCardRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        _unitOfWork.EmployeeHealthIDCardRepository.Remove(card);
        var result = _unitOfWork.Commit();
        // Uses the code of the entity loaded before removal, so payroll deletes the same
        // employee's card.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncEmployeeHealthIDCardWithPayRoll.SyncDeleteEmployeeHealthIDCard(card.EmployeeCode);
        return result;
    }
}
