/*
 * Declares paged search, lookup by int id, save and delete for military data records; Save and
 * Delete return an int.
 */
using DAL.HR;
using Models.HR.Personal;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices.Personal;

public interface IMilitaryDataAppService : ILogData
{
    PagingResult<MilitaryDataGridDto> GetAll(MilitaryDataSearchDto search);
    MilitaryDataDto GetById(int id);
    int Save(MilitaryDataSaveDto dto);
    int Delete(int id);
}
