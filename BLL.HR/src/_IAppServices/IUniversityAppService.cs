/*
 * Declares the university lookup contract: fetch by int key, list in grid or list shape, page a
 * quick search, save with an optional key, remove, and get a string serial.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IUniversityAppService : ILogData
{
    /// <summary>
    /// Returns UniversityListDto, not the UniversityDto that Save takes.
    /// </summary>
    UniversityListDto GetById(int id);
    IList<UniversityGridDto> GetAll();
    PagingResult<UniversityGridDto> GetAllSearch(QuickSearchDto search);
    IList<UniversityListDto> GetList();
    int Save(UniversityDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
}
