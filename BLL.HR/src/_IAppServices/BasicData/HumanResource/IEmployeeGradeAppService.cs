/*
 * Declares get, list, quick paged search, save and remove for employee grades keyed by int id;
 * Save's id defaults to null, so callers may omit it.
 */
using DAL.HR;
using Models.HR.BasicData.HumanResource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices.BasicData.HumanResource;

public interface IEmployeeGradeAppService  : ILogData
{
    EmployeeGradeListDto GetById(int id);
    IList<EmployeeGradeGridDto> GetAll();
    PagingResult<EmployeeGradeGridDto> GetAllSearch(QuickSearchDto search);

    IList<EmployeeGradeListDto> GetList();
    int Save(EmployeeGradeDto model, int? id = null);
    int Remove(int id);
}
