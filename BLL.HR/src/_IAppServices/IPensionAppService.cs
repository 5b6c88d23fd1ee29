/*
 * Declares get, list, quick paged search, save and remove for pensions keyed by int id, plus
 * GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IPensionAppService : ILogData
{
    PensionDto GetById(int id);
    IList<PensionGridDto> GetAll();
    PagingResult<PensionGridDto> GetAllSearch(QuickSearchDto search);
    IList<PensionListDto> GetList();
    int Save(PensionDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
}
