/*
 * Declares get, list, quick paged search, save and remove for tax sheets keyed by int id, plus
 * GetNextSerial returning a string and access to tax sheet templates.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface ITaxSheetAppService : ILogData
{
    TaxSheetDto GetById(int id);
    IList<TaxSheetGridDto> GetAll();
    PagingResult<TaxSheetGridDto> GetAllSearch(QuickSearchDto search);
    IList<TaxSheetListDto> GetList();
    int Save(TaxSheetDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
    List<LookupDto> GetTaxSheetTemplate();
    /// <summary>
    /// Returns the tax sheets belonging to one template code taken from GetTaxSheetTemplate.
    /// </summary>
    IList<TaxSheetListDto> GetTaxSheetTemplateByTemplate(int taxSheetTemplateCode);
}
