/*
 * Declares get, list, quick paged search, save and remove for religions keyed by byte id; GetList
 * returns full ReligionDto items.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IReligionAppService : ILogData
{
    ReligionDto GetById(byte id);
    IList<ReligionGridDto> GetAll();
    PagingResult<ReligionGridDto> GetAllSearch(QuickSearchDto search);
    IList<ReligionDto> GetList();
    int Save(ReligionDto model, byte? id = null);
    int Remove(byte id);
}
