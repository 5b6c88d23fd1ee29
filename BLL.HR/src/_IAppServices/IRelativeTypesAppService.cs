/*
 * Declares get, list, quick paged search, save and remove for relative types keyed by int id, plus
 * GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IRelativeTypesAppService : ILogData
{
    RelativeTypesListDto GetById(int id);
    IList<RelativeTypesGridDto> GetAll();
    PagingResult<RelativeTypesGridDto> GetAllSearch(QuickSearchDto search);
    IList<RelativeTypesListDto> GetList();
    int Save(RelativeTypesDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
}
