/*
 * Records the resignation reasons of employees. After each commit, when the sync setting is on,
 * payroll receives the employee's resignation columns together with the full list of the
 * employee's reasons, which replaces the list payroll holds.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR.Personal;
using Models.HR.Resource;
using SharedKernel.Global.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SyncWithPayRoll.HR;

namespace BLL.HR.AppServices;

public class EmployeeResignationAppService : IEmployeeResignationAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public EmployeeResignationAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    /// <summary>
    /// The employee's latest resignation reason.
    /// </summary>
    public EmployeeResignationReasonDto GetById(int employeeCode)
    {
        var reason = _unitOfWork.EmployeeResignationReasonRepository.GetAllQueryable().Where(p => p.EmployeeCode == employeeCode)
            .OrderByDescending(p => p.EmployeeResignationReasonCode).FirstOrDefault() ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<EmployeeResignationReasonDto>(reason);
    }

    public PagingResult<EmployeeResignationGridDto> GetAllSearch(EmployeeResignationSearcDto search)
    {
        var query = _unitOfWork.EmployeeResignationReasonRepository.GetAllQueryable();
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            query = query.Where(p => p.EmployeeCode.ToString().Contains(search.SrchQuickSearch));
        else
            query = query.WhereIf(search.SrchEmployeeCode != null, p => p.EmployeeCode == search.SrchEmployeeCode);
        return _mapper.Map<PagingResult<EmployeeResignationGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    /// <summary>
    /// A model without a record code adds a reason stamped with dateNow; otherwise that reason is
    /// edited.
    /// </summary>
    public int Save(EmployeeResignationSaveDto model, DateTime dateNow)
    {
        _unitOfWork.LogData = LogData;
        var reason = _mapper.Map<EmployeeResignationReason>(model);
        if (model.EmployeeResignationReasonCode == 0)
        {
            reason.Audit = new Audit { CreatedBy = LogData.ActionBy, CreationDate = dateNow };
            _unitOfWork.EmployeeResignationReasonRepository.Add(reason);
        }
        else
        {
            reason.Audit = new Audit { ModifiedBy = LogData.ActionBy, ModificationDate = dateNow };
            _unitOfWork.EmployeeResignationReasonRepository.Edit(model.EmployeeResignationReasonCode, reason);
        }
        var result = _unitOfWork.Commit();
        model.EmployeeResignationReasonCode = reason.EmployeeResignationReasonCode;
        SendToPayroll(model.EmployeeCode);
        return result;
    }

    public void Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var reason = _unitOfWork.EmployeeResignationReasonRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        _unitOfWork.EmployeeResignationReasonRepository.Remove(reason);
        _unitOfWork.Commit();
        SendToPayroll(reason.EmployeeCode);
    }

    /// <summary>
    /// Payroll deletes the employee's reasons before inserting the ones passed, so the full list is
    /// sent.
    /// </summary>
    private void SendToPayroll(int employeeCode)
    {
        if (!ApplicationContext.ConnectionManager.SyncWithPayroll)
            return;
        var employee = _unitOfWork.EmployeeRepo.GetAllQueryable().FirstOrDefault(p => p.EmployeeCode == employeeCode);
        var reasons = _unitOfWork.EmployeeResignationReasonRepository.GetAllQueryable().Where(p => p.EmployeeCode == employeeCode).ToList();
        SyncEmployeeResignation.SyncWithPayRoll(employee, reasons);
    }
}
