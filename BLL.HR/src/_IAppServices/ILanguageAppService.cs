/*
 * Declares get, list, quick paged search, save and remove for languages keyed by int id, plus
 * GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface ILanguageAppService : ILogData
{
    LanguageListDto GetById(int id);
    IList<LanguageGridDto> GetAll();
    PagingResult<LanguageGridDto> GetAllSearch(QuickSearchDto search);
    IList<LanguageListDto> GetList();
    int Save(LanguageDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
}
