/*
 * Moves attendance data between DTOs and DAL entities with AutoMapper, and reads and writes it
 * through the unit of work's TimeSheetRepo. Each write method first stages changes in the
 * repository and then calls Commit. SaveTimeSheet also forwards the saved time sheets to payroll
 * sync, but only after the commit result is positive and the connection manager's SyncWithPayroll
 * flag is on. CloseAttendances builds one close record per section from the time sheets that match
 * the search. ReOpenAttendance reads the closed records for a search, stamps them with the caller
 * and date, and hands them back to the repository.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using BLL.HR._IAppServices.Attendance;
using DAL.HR;
using DAL.HR.Entities.Attendance;
using DAL.HR.Model.Attendance.Search;
using Models.HR.Attendance;
using Models.HR.Personal;
using SyncWithPayRoll.HR.Attendance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.HR.AppServices.Attendance
{
    /// <summary>
    /// Attendance sheet application service
    /// </summary>
    public class AttendanceSheetAppService : HRCommonAppService, IAttendanceSheetAppService, ILogData
    {
        /// <summary>
        /// These hold the same unit of work and mapper that were passed to the base class, and
        /// every method below goes through them.
        /// </summary>
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public AttendanceSheetAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Get time sheets by search
        /// </summary>
        public List<TimeSheetDto> GetTimeSheet(SearchTimeSheetModel search)
        {
            var timeSheets = _unitOfWork.TimeSheetRepo.GetTimeSheets(search);
            return _mapper.Map<List<TimeSheetDto>>(timeSheets);
        }

        /// <summary>
        /// Save time sheets and sync them with payroll when enabled
        /// </summary>
        public int SaveTimeSheet(IEnumerable<TimeSheetDto> models)
        {
            var timeSheets = _mapper.Map<IEnumerable<TimeSheet>>(models);
            _unitOfWork.TimeSheetRepo.SaveTimeSheet(timeSheets.ToList());
            // The commit result is both the return value and the gate for payroll sync, so a
            // result of 0 skips the sync.
            int result = _unitOfWork.Commit();
            if (result > 0 && DAL.HR.ApplicationContext.ConnectionManager.SyncWithPayroll)
            {
                // Sync runs after Commit and outside the unit of work, so an exception thrown here
                // arrives after the time sheets are already stored.
                SyncTimeSheetWithPayRoll.SyncWithPayRoll(timeSheets.ToList());
            }
            return result;
        }

        /// <summary>
        /// Save the users allowed to modify attendance
        /// </summary>
        public int SaveUserModifyAttendance(List<UserModifyAttendanceDto> models)
        {
            var entities = _mapper.Map<List<UserModifyAttendance>>(models);
            _unitOfWork.TimeSheetRepo.SaveUserModifyAttendance(entities);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Get the users allowed to modify attendance
        /// </summary>
        public List<UserModifyAttendanceDto> GetUserModifyAttendance(List<int> SecurityUserCodes)
        {
            var entities = _unitOfWork.TimeSheetRepo.GetUserModifyAttendance(SecurityUserCodes);
            // If the mapper yields null, the caller gets an empty list instead.
            return _mapper.Map<List<UserModifyAttendanceDto>>(entities) ?? new List<UserModifyAttendanceDto>();
        }

        /// <summary>
        /// Reopen closed attendance
        /// </summary>
        public List<CloseAttendanceDto> ReOpenAttendance(SearchTimeSheetModel search, int ActionBy, DateTime ActionDate)
        {
            // Each closed record is copied with its keys and details, and ModifiedBy and
            // ModificationDate are set from the arguments. CreatedBy and CreationDate are not set
            // on these DTOs.
            var closedAttendance = _unitOfWork.TimeSheetRepo.GetClosedAttendance(search)
                .Select(p => new CloseAttendanceDto
                {
                    CloseAttendanceCode = p.CloseAttendanceCode,
                    ModificationDate = ActionDate,
                    ModifiedBy = ActionBy,
                    SectionCode = p.SectionCode,
                    PYear = p.PYear,
                    Period = p.Period,
                    CloseAttendanceDetail = _mapper.Map<List<CloseAttendanceDetailDto>>(p.CloseAttendanceDetail.ToList())
                })
                .ToList();
            var entities = _mapper.Map<List<CloseAttendance>>(closedAttendance);
            _unitOfWork.TimeSheetRepo.ReOpenAttendance(entities);
            // The commit result is not returned; the caller receives the DTOs built above rather
            // than rows read back after the write.
            _unitOfWork.Commit();
            return closedAttendance;
        }

        /// <summary>
        /// Get employees with closed attendance
        /// </summary>
        public List<EmployeeDto> GetEmployeeClosedAttandance(SearchTimeSheetModel search)
        {
            // This is a two-step lookup: the employee codes with closed attendance come first, and
            // then the employee rows for those codes.
            var employeeCodes = _unitOfWork.TimeSheetRepo.GetEmployeeClosedAttandance(search);
            var employees = _unitOfWork.EmployeeRepo.GetByIds(employeeCodes).ToList();
            return _mapper.Map<List<EmployeeDto>>(employees);
        }

        /// <summary>
        /// Get closed attendance
        /// </summary>
        public List<CloseAttendanceDto> GetClosedAttendance(SearchTimeSheetModel search)
        {
            var closedAttendance = _unitOfWork.TimeSheetRepo.GetClosedAttendance(search);
            return _mapper.Map<List<CloseAttendanceDto>>(closedAttendance);
        }

        /// <summary>
        /// Close attendance for each section of the time sheets
        /// </summary>
        public List<CloseAttendanceDto> CloseAttendances(SearchTimeSheetModel search, int ActionBy, DateTime ActionDate)
        {
            // Reusing GetTimeSheet means the same search filter decides which sections get closed.
            // If no time sheets match, no close records are built, but Commit is still called.
            List<TimeSheetDto> timeSheets = GetTimeSheet(search);
            // DistinctBy keeps one entry per SectionCode, and each entry's details take every time
            // sheet in that section. For example, employees 10 and 11 in section A and employee 12
            // in B give two records: A with 10 and 11, and B with 12. Period and PYear come from
            // the search, not from the time sheets. An employee with two time sheets in one
            // section gets two details.
            var closeAttendance = timeSheets
                .DistinctBy(t => t.SectionCode)
                .Select(p => new CloseAttendanceDto
                {
                    Period = search.Month,
                    PYear = search.Year,
                    SectionCode = p.SectionCode,
                    CreatedBy = ActionBy,
                    CreationDate = ActionDate,
                    CloseAttendanceDetail = timeSheets
                        .Where(x => x.SectionCode == p.SectionCode)
                        .Select(x => new CloseAttendanceDetailDto
                        {
                            EmployeeCode = x.EmployeeCode,
                            CreationDate = ActionDate
                        })
                        .ToList()
                })
                .ToList();
            var entities = _mapper.Map<List<CloseAttendance>>(closeAttendance);
            _unitOfWork.TimeSheetRepo.CloseAttendance(entities);
            _unitOfWork.Commit();
            return closeAttendance;
        }
    }
}
