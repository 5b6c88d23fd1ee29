/*
 * Keeps one health card per employee, keyed by employee code. Search either matches the quick
 * text or filters by employee code. Writes commit and then mirror the card into payroll when the
 * sync setting is on.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SyncWithPayRoll.HR;

namespace BLL.HR.AppServices;

/// <summary>
/// LogData must be set by the caller before Save or Remove, because both copy it onto the unit of
/// work and Save reads ActionBy from it.
/// </summary>
public class HealthCardAppService : IHealthCardAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public HealthCardAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public HealthCardDto GetById(int id)
    {
        // A missing card throws CustomException instead of mapping null.
        var card = _unitOfWork.HealthCardRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<HealthCardDto>(card);
    }

    public IList<HealthCardGridDto> GetAll()
    {
        return _mapper.Map<List<HealthCardGridDto>>(_unitOfWork.HealthCardRepository.GetAll());
    }

    public PagingResult<HealthCardGridDto> GetAllSearch(HealthCardSearchDto search)
    {
        var query = _unitOfWork.HealthCardRepository.GetAllQueryable();
        // Quick search wins: when it is on and has text, the employee code filter is ignored.
        // Matching on EmployeeCode.ToString() is partial, so "12" matches employees 312 and 1200.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            query = query.Where(p => p.CardNumber.Contains(search.SrchQuickSearch) || p.IssuePlace.Contains(search.SrchQuickSearch) || p.EmployeeCode.ToString().Contains(search.SrchQuickSearch));
        else
            query = query.WhereIf(search.SrchEmployeeCode != null, p => p.EmployeeCode == search.SrchEmployeeCode);
        return _mapper.Map<PagingResult<HealthCardGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    /// <summary>
    /// A null id adds the card of the model's employee; otherwise the card of employee id is edited.
    /// </summary>
    public int Save(HealthCardSaveDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var card = _mapper.Map<HealthCard>(model);
        if (id == null)
        {
            // The creation stamp is set only on add; an edit keeps whatever Audit the mapping
            // produced.
            card.Audit = new Audit { CreatedBy = LogData.ActionBy, CreationDate = DateTime.Now };
            _unitOfWork.HealthCardRepository.Add(card);
        }
        else
        {
            // The key is forced from id, so an edit cannot move the card to the employee named in
            // the model.
            card.EmployeeCode = id.Value;
            _unitOfWork.HealthCardRepository.Edit(id.Value, card);
        }
        var result = _unitOfWork.Commit();
        model.EmployeeCode = card.EmployeeCode;

        // Sync runs only after the commit, and id == null tells payroll whether to add or update.
        // If the sync throws, the local commit has already happened.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncHealthCardWithPayRoll.SyncWithPayRoll(ApplicationContext.ConnectionManager.BranchConnectionString, ApplicationContext.ConnectionManager.PayrollConnectionString, card, id == null);
        return result;
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        // The card is loaded before removal so its EmployeeCode is still at hand for the payroll
        // delete after the commit.
        var card = _unitOfWork.HealthCardRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        _unitOfWork.HealthCardRepository.Remove(card);
        var result = _unitOfWork.Commit();
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncHealthCardWithPayRoll.SyncDeleteHealthCard(ApplicationContext.ConnectionManager.BranchConnectionString, ApplicationContext.ConnectionManager.PayrollConnectionString, card.EmployeeCode);
        return result;
    }
}
