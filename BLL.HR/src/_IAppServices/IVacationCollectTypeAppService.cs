/*
 * Declares get, list, quick paged search, save and remove for vacation collect types keyed by byte
 * id, plus GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IVacationCollectTypeAppService : ILogData
{
    VacationCollectTypeDto GetById(byte id);
    IList<VacationCollectTypeGridDto> GetAll();
    PagingResult<VacationCollectTypeGridDto> GetAllSearch(QuickSearchDto search);
    IList<VacationCollectTypeListDto> GetList();
    int Save(VacationCollectTypeDto model, byte? id = null);
    int Remove(byte id);
    string GetNextSerial();
}
