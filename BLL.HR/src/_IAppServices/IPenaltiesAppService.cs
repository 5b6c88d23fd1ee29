/*
 * Declares penalty operations: get, list, paged search over SearchPenaltiesModel, save and remove,
 * plus per-employee penalty lists, a comprehensive per-employee view, and the penalty level for
 * one employee and penalty code.
 */
using DAL.HR;
using DAL.HR.Entities;
using DAL.HR.models;
using DAL.HR.Model;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IPenaltiesAppService : ILogData
{
    PenaltiesDto GetById(int id);
    IList<PenaltiesDto> GetAll();
    PagingResult<PenaltiesGridDto> GetAllSearch(SearchPenaltiesModel search);
    /// <summary>
    /// The id has no default, so callers must pass it, null included; GetNextSerial below returns a
    /// double.
    /// </summary>
    int Save(PenaltiesSaveDto model, int? id);
    int Remove(int id);
    double GetNextSerial();
    List<PenaltiesGridDto> GetPenaltiesByEmployeeCode(int employeeCode);
    PenaltyLevelResultDto GetEmployeePenaltyLevel(int employeeCode, int penaltyCode);
    EmployeePenaltyComprehensiveDto GetEmployeePenaltyComprehensiveData(int employeeCode);
}
