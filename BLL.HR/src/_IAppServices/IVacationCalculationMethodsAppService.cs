/*
 * Declares the contract for vacation calculation methods, all keyed by byte: fetch by key, grid
 * and list reads, paged quick search, save with an optional key, removal and a string next serial.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IVacationCalculationMethodsAppService : ILogData
{
    /// <summary>
    /// A byte key limits methods to 256 codes (0 to 255).
    /// </summary>
    VacationCalculationMethodsDto GetById(byte id);
    IList<VacationCalculationMethodsGridDto> GetAll();
    PagingResult<VacationCalculationMethodsGridDto> GetAllSearch(QuickSearchDto search);
    IList<VacationCalculationMethodsListDto> GetList();
    int Save(VacationCalculationMethodsDto model, byte? id = null);
    int Remove(byte id);
    string GetNextSerial();
}
