using Models.HR;
using Models.HR.Personal;
using DALTATO.ExtensionMethods.Paging;
using System;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// GetById is keyed by employee code, while Remove takes a resignation record id. These are
    /// different keys.
    /// </summary>
    public interface IEmployeeResignationAppService : ILogData
    {
        /// <summary>
        /// Get the current resignation information by employee code
        /// </summary>
        /// <param name="employeeCode">Employee code</param>
        /// <returns>EmployeeResignationReasonDto</returns>
        EmployeeResignationReasonDto GetById(int employeeCode);
        PagingResult<EmployeeResignationGridDto> GetAllSearch(EmployeeResignationSearcDto search);
        /// <summary>
        /// The caller supplies the current date as dateNow, and there is no separate record id to
        /// pass.
        /// </summary>
        int Save(EmployeeResignationSaveDto model, DateTime dateNow);

        /// <summary>
        /// Remove old resignation
        /// </summary>
        /// <param name="id">Employee resignation record ID</param>
        void Remove(int id);
    }
}
