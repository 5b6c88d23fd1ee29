using DAL.HR;
using Models.HR.Personal;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices.Personal;

public interface IChangeMaritalStatusAppService : IHRCommonAppService, ILogData
{
    /// <summary>
    /// The new modifier hides the IHRCommonAppService member, so calls made through that base type
    /// do not reach this one.
    /// </summary>
    new int Save(ChangeMaritalStatusSaveDto dto);
    new PagingResult<ChangeMaritalStatusGridDto> GetAll(ChangeMaritalStatusSearchDto search);
    ChangeMaritalStatusDto GetById(int id);
    int GetNextSerial();
    byte? GetEmployeeMaritalStatus(int employeeCode);
}
