/*
 * Records the vacations employees take. A new transaction gets the next numeric Serial, which
 * payroll uses as the row key. The audit stamp is held in AuditNavigation and is filled from
 * LogData, since payroll records who added or changed the row. Writes commit and then mirror the
 * transaction into payroll when the sync setting is on.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR.Personal;
using Models.HR.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SyncWithPayRoll.HR;

namespace BLL.HR.AppServices;

/// <summary>
/// LogData must be set before Save or Remove, because it feeds both the unit of work and the
/// AuditNavigation stamp.
/// </summary>
public class LeaveTransactionAppService : ILeaveTransactionAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public LeaveTransactionAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public LeaveTransactionDto GetById(int id)
    {
        var leaveTransaction = _unitOfWork.LeaveTransactionRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<LeaveTransactionDto>(leaveTransaction);
    }

    public IList<LeaveTransactionDto> GetAll()
    {
        return _mapper.Map<List<LeaveTransactionDto>>(_unitOfWork.LeaveTransactionRepository.GetAll());
    }

    public PagingResult<LeaveTransactionGridDto> GetAllSearch(SearchLeaveTransactionDto search)
    {
        var query = _unitOfWork.LeaveTransactionRepository.GetAllQueryable();
        // Quick search wins over the employee filter, matching the comment text or partial digits
        // of the employee code or Serial.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            query = query.Where(p => p.Comment.Contains(search.SrchQuickSearch) || p.EmployeeCode.ToString().Contains(search.SrchQuickSearch) || p.Serial.ToString().Contains(search.SrchQuickSearch));
        else
            query = query.WhereIf(search.SrchEmployeeCode != null, p => p.EmployeeCode == search.SrchEmployeeCode);
        return _mapper.Map<PagingResult<LeaveTransactionGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public int Save(LeaveTransactionSaveDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var leaveTransaction = _mapper.Map<LeaveTransaction>(model);
        if (id == null)
        {
            // Serial is a double here because NextSerial casts to FLOAT; for example, stored
            // Serials 7 and 12 give 13.
            leaveTransaction.Serial = GetNextSerial();
            // The new stamp carries only the creation fields.
            leaveTransaction.AuditNavigation = new AuditNavigation { CreatedBy = LogData.ActionBy, CreationDate = DateTime.Now };
            _unitOfWork.LeaveTransactionRepository.Add(leaveTransaction);
        }
        else
        {
            leaveTransaction.LeaveTransactionCode = id.Value;
            // On edit a fresh AuditNavigation replaces the mapped one and sets only the
            // modification fields, so the creation fields are left unset on this object.
            leaveTransaction.AuditNavigation = new AuditNavigation { ModifiedBy = LogData.ActionBy, ModificationDate = DateTime.Now };
            _unitOfWork.LeaveTransactionRepository.Edit(id.Value, leaveTransaction);
        }
        var result = _unitOfWork.Commit();
        model.LeaveTransactionCode = leaveTransaction.LeaveTransactionCode;
        model.Serial = leaveTransaction.Serial;

        // Unlike the keeping sync, this call receives the unit of work. It runs only after the
        // commit, and id == null selects add.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncLeaveTransactionWithPayRoll.SyncWithPayRoll(_unitOfWork, leaveTransaction, id == null);
        return result;
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        // The transaction is loaded before removal so its Serial survives for the payroll delete.
        var leaveTransaction = _unitOfWork.LeaveTransactionRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        _unitOfWork.LeaveTransactionRepository.Remove(leaveTransaction);
        var result = _unitOfWork.Commit();
        // Payroll finds the row by its Serial.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncLeaveTransactionWithPayRoll.SyncDeleteLeaveTransaction(_unitOfWork, leaveTransaction.Serial);
        return result;
    }

    public double GetNextSerial()
    {
        // The table name and SQL type go straight into NextSerial's query text.
        return NextSerial.Get<double>(_unitOfWork, "LeaveTransaction", "FLOAT");
    }

    /// <summary>
    /// The employee's transactions, newest first; year matches the year of FromDate.
    /// </summary>
    public List<LeaveTransactionGridDto> GetPreviousLeaveTransaction(int employeeCode, int? year, int? vacationCode)
    {
        // Ordered by FromDate descending before ToList, so the query returns the rows already
        // sorted.
        return _mapper.Map<List<LeaveTransactionGridDto>>(EmployeeLeaveTransactions(employeeCode, year, vacationCode).OrderByDescending(p => p.FromDate).ToList());
    }

    /// <summary>
    /// The days taken per vacation code, of the transactions GetPreviousLeaveTransaction lists.
    /// </summary>
    public List<VacationSpecialBalanceDto> GetPreviousVacationSpecialBalance(int employeeCode, int? year, int? vacationCode)
    {
        // Groups come in no set order. Two transactions with vacation code 3 and 2 and 5 days give
        // one row with code 3 and 7 days.
        return EmployeeLeaveTransactions(employeeCode, year, vacationCode).GroupBy(p => p.VacationCode)
            .Select(g => new VacationSpecialBalanceDto { VacationCode = g.Key, DaysCount = g.Sum(p => p.DaysCount) }).ToList();
    }

    /// <summary>
    /// The employee's latest transaction, or null when there is none.
    /// </summary>
    public EmployeeLeaveTransactionComprehensiveDto GetEmployeeLeaveTransactionComprehensiveData(int employeeCode)
    {
        // Null year and vacation code turn both filters off, so this looks across all of the
        // employee's transactions.
        return _mapper.Map<EmployeeLeaveTransactionComprehensiveDto>(EmployeeLeaveTransactions(employeeCode, null, null).OrderByDescending(p => p.FromDate).FirstOrDefault());
    }

    /// <summary>
    /// All three readers share this query, so the same filters apply to the list, the balance and
    /// the latest transaction. A null year or vacation code drops that filter, and nothing runs
    /// until a caller enumerates the query.
    /// </summary>
    private IQueryable<LeaveTransaction> EmployeeLeaveTransactions(int employeeCode, int? year, int? vacationCode)
    {
        return _unitOfWork.LeaveTransactionRepository.GetAllQueryable().Where(p => p.EmployeeCode == employeeCode)
            .WhereIf(year.HasValue, p => p.FromDate.Value.Year == year)
            .WhereIf(vacationCode.HasValue, p => p.VacationCode == vacationCode);
    }
}
