/*
 * Declares get, list, quick paged search, save and remove for penalty categories keyed by int id,
 * plus GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IPenaltyCategoriesAppService : ILogData
{
    PenaltyCategoriesListDto GetById(int id);
    IList<PenaltyCategoriesGridDto> GetAll();
    PagingResult<PenaltyCategoriesGridDto> GetAllSearch(QuickSearchDto search);
    IList<PenaltyCategoriesListDto> GetList();
    int Save(PenaltyCategoriesDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
}
