/*
 * Declares the penalties lookup contract: fetch by short key, list and page through search
 * results, save, remove, and get the next serial, plus a list with descriptions.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IPenaltiesListService : ILogData
{
    /// <summary>
    /// Keys are short, so codes range from -32,768 to 32,767.
    /// </summary>
    PenaltiesListDto GetById(short id);
    IList<PenaltiesListGridDto> GetAll();
    PagingResult<PenaltiesListGridDto> GetAllSearch(QuickSearchDto search);
    IList<PenaltiesListListDto> GetList();
    int Save(PenaltiesListDto model, short? id = null);
    int Remove(short id);
    string GetNextSerial();
    /// <summary>
    /// Returns a concrete List, unlike the IList that the other queries return.
    /// </summary>
    List<PenaltiesListWithDescriptionDto> GetPenaltiesListWithDescription();
}
