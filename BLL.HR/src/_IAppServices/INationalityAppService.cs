/*
 * Declares get, list, quick paged search, save and remove for nationalities keyed by byte id, plus
 * GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface INationalityAppService : ILogData
{
    NationalityListDto GetById(byte id);
    IList<NationalityGridDto> GetAll();
    PagingResult<NationalityGridDto> GetAllSearch(QuickSearchDto search);
    IList<NationalityListDto> GetList();
    int Save(NationalityDto model, byte? id = null);
    int Remove(byte id);
    string GetNextSerial();
}
