/*
 * Declares get, list, quick paged search, save and remove for qualifications keyed by int id, plus
 * GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IQualificationAppService : ILogData
{
    QualificationDto GetById(int id);
    IList<QualificationGridDto> GetAll();
    PagingResult<QualificationGridDto> GetAllSearch(QuickSearchDto search);
    IList<QualificationListDto> GetList();
    int Save(QualificationDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
}
