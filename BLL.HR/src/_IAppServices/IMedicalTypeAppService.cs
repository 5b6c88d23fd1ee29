/*
 * Declares get, list, quick paged search, save and remove for medical types keyed by int id; this
 * service has no GetNextSerial.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IMedicalTypeAppService : ILogData
{
    MedicalTypeDto GetById(int id);
    IList<MedicalTypeDto> GetAll();
    PagingResult<MedicalTypeGridDto> GetAllSearch(QuickSearchDto search);
    IList<MedicalTypeListDto> GetList();
    int Save(MedicalTypeDto model, int? id = null);
    int Remove(int id);
}
