/*
 * Declares operations on marital status change records, added to the shared HR and logging
 * contracts.
 */
using DAL.HR;
using Models.HR.Personal;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices.Personal;

public interface IChangeMaritalStatusAppService : IHRCommonAppService, ILogData
{
    int Save(ChangeMaritalStatusSaveDto dto);
    PagingResult<ChangeMaritalStatusGridDto> GetAll(ChangeMaritalStatusSearchDto search);
    ChangeMaritalStatusDto GetById(int id);
    /// <summary>
    /// The next serial here is an int, not a string.
    /// </summary>
    int GetNextSerial();
    byte? GetEmployeeMaritalStatus(int employeeCode);
}
