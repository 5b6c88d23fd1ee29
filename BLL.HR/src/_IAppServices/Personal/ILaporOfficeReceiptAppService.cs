/*
 * Declares paged search, lookup by int id, save and delete over WorkCube DTOs; Save and Delete
 * return nothing.
 */
using DAL.HR;
using Models.HR.Personal;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices.Personal;

public interface ILaporOfficeReceiptAppService:ILogData
{
    PagingResult<WorkCubeGridDto> GetAll(WorkCubeSearchDto search);
    WorkCubeDto GetById(int id);
    void Save(WorkCubeSaveDto dto);
    void Delete(int id);
    
}
