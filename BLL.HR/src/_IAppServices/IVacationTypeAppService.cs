/*
 * Declares get, list, quick paged search, save and remove for vacation types keyed by byte id,
 * plus GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IVacationTypeAppService : ILogData
{
    VacationTypeDto GetById(byte id);
    IList<VacationTypeGridDto> GetAll();
    PagingResult<VacationTypeGridDto> GetAllSearch(QuickSearchDto search);
    IList<VacationTypeListDto> GetList();
    int Save(VacationTypeDto model, byte? id = null);
    int Remove(byte id);
    string GetNextSerial();
}
