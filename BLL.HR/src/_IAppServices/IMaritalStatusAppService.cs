/*
 * Declares get, list, quick paged search, save and remove for marital statuses keyed by byte id,
 * plus GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IMaritalStatusAppService : ILogData
{
    MaritalStatusDto GetById(byte id);
    IList<MaritalStatusGridDto> GetAll();
    PagingResult<MaritalStatusGridDto> GetAllSearch(QuickSearchDto search);
    IList<MaritalStatusListDto> GetList();
    int Save(MaritalStatusDto model, byte? id = null);
    int Remove(byte id);
    string GetNextSerial();
}
