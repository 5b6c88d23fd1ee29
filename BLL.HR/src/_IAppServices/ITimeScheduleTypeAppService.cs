/*
 * Declares get, list, quick paged search, save and remove for time schedule types keyed by int id,
 * plus GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface ITimeScheduleTypeAppService : ILogData
{
    TimeScheduleTypeDto GetById(int id);
    IList<TimeScheduleTypeGridDto> GetAll();
    PagingResult<TimeScheduleTypeGridDto> GetAllSearch(QuickSearchDto search);
    IList<TimeScheduleTypeListDto> GetList();
    int Save(TimeScheduleTypeDto model, int? id = null);
    int Remove(int id);
    string GetNextSerial();
}
