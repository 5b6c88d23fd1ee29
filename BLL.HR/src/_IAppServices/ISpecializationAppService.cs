/*
 * Declares get, list, quick paged search, save and remove for specializations keyed by int id,
 * plus GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface ISpecializationAppService : ILogData
{
    SpecializationListDto GetById(int id);
    IList<SpecializationGridDto> GetAll();
    PagingResult<SpecializationGridDto> GetAllSearch(QuickSearchDto search);
    IList<SpecializationListDto> GetList();
    int Save(SpecializationDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
}
