/*
 * Declares get, list, quick paged search, save and remove for military statuses keyed by byte id,
 * plus GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IMilitaryAppService : ILogData
{
    MilitaryListDto GetById(byte id);
    IList<MilitaryGridDto> GetAll();
    PagingResult<MilitaryGridDto> GetAllSearch(QuickSearchDto search);
    IList<MilitaryListDto> GetList();
    int Save(MilitaryDto model, byte? id = null);
    int Remove(byte id);
    string GetNextSerial();
}
