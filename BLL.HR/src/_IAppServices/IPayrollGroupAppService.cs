/*
 * Declares get, list, quick paged search, save and remove for payroll groups keyed by int id, plus
 * GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IPayrollGroupAppService : ILogData
{
    PayrollGroupDto GetById(int id);
    IList<PayrollGroupGridDto> GetAll();
    PagingResult<PayrollGroupGridDto> GetAllSearch(QuickSearchDto search);
    IList<PayrollGroupListDto> GetList();
    int Save(PayrollGroupDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
}
