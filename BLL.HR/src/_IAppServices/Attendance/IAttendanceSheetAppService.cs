/*
 * Declares the attendance sheet operations: reading and saving time-sheet rows, reading and saving
 * user attendance modifications, and closing, reopening and listing closed attendance, each
 * selected by a SearchTimeSheetModel. It extends ILogData, so implementations also expose a
 * settable LogData.
 */
using DAL.HR;
using DAL.HR.Model.Attendance.Search;
using Models.HR.Attendance;
using Models.HR.Personal;

namespace BLL.HR._IAppServices.Attendance;

public interface IAttendanceSheetAppService : ILogData
{
    List<TimeSheetDto> GetTimeSheet(SearchTimeSheetModel search);
    List<UserModifyAttendanceDto> GetUserModifyAttendance(List<int> SecurityUserCodes);
    int SaveTimeSheet(IEnumerable<TimeSheetDto> models);
    int SaveUserModifyAttendance(List<UserModifyAttendanceDto> models);
    List<CloseAttendanceDto> ReOpenAttendance(SearchTimeSheetModel search, int ActionBy, DateTime ActionDate);
    List<EmployeeDto> GetEmployeeClosedAttandance(SearchTimeSheetModel search);
    List<CloseAttendanceDto> GetClosedAttendance(SearchTimeSheetModel search);
    List<CloseAttendanceDto> CloseAttendances(SearchTimeSheetModel search,int ActionBy, DateTime ActionDate); 
}
