/*
 * Declares leave transaction operations: get, list, paged search over SearchLeaveTransactionDto,
 * save and remove, plus per-employee history of leave transactions and special vacation balances,
 * optionally narrowed by year and vacation code.
 */
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Personal;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface ILeaveTransactionAppService : ILogData
{
    LeaveTransactionDto GetById(int id);
    IList<LeaveTransactionDto> GetAll();
    PagingResult<LeaveTransactionGridDto> GetAllSearch(SearchLeaveTransactionDto search);
    /// <summary>
    /// The id has no default here, so callers must pass it explicitly, null included.
    /// </summary>
    int Save(LeaveTransactionSaveDto model, int? id);
    int Remove(int id);
    double GetNextSerial();
    List<LeaveTransactionGridDto> GetPreviousLeaveTransaction(int employeeCode, int? year, int? vacationCode);
    List<VacationSpecialBalanceDto> GetPreviousVacationSpecialBalance(int employeeCode, int? year, int? vacationCode);
    EmployeeLeaveTransactionComprehensiveDto GetEmployeeLeaveTransactionComprehensiveData(int employeeCode);
}
