/*
 * Declares the attendance data operations. It reads time sheets, closed periods and per-user
 * modify rights for a search, and it writes time sheets, user modify rights, and close or reopen
 * records. Close and reopen each accept either one CloseAttendance or a list of them, and the
 * interface is disposable, so whoever holds it must dispose it.
 */
using DAL.HR.Entities.Attendance;
using DAL.HR.Model.Attendance.Search;
namespace DAL.HR.IRepositories.Attendance
{
    public interface IAttendanceSheetRepo<TAttendanceSheet> : IDisposable
    {
        public List<UserModifyAttendance> GetUserModifyAttendance(List<int> SecurityUserCodes);

        public void ReOpenAttendance(CloseAttendance entity);
        public void ReOpenAttendance(List<CloseAttendance> entities);

        public void CloseAttendance(CloseAttendance entity);
        public void CloseAttendance(List<CloseAttendance> entities);
        public void SaveTimeSheet(List<TimeSheet> entities);
        public void SaveUserModifyAttendance(List<UserModifyAttendance> entities);

        public List<int> GetEmployeeClosedAttandance(SearchTimeSheetModel search);
        public List<CloseAttendance> GetClosedAttendance(SearchTimeSheetModel search);
        public List<Model.Attendance.TimeSheetModel> GetTimeSheets(SearchTimeSheetModel search);
            
    }
}
