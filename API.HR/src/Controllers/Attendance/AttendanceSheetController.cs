/*
 * Exposes HTTP endpoints for saving, reading, closing and reopening attendance timesheets and
 * per-user attendance modification records, forwarding each request to IAttendanceSheetAppService.
 * Write actions stamp the incoming DTOs with ActionBy and ActionDate from the base controller
 * before the service call, so audit data comes from the server rather than the request body. Close
 * and reopen pass those two values to the service as separate arguments instead. Every action
 * wraps its work in try/catch and returns whatever DALTATOException.GetException produces for the
 * exception. The service calls are synchronous, so the only await sits in the catch.
 */
using BLL.HR._IAppServices.Attendance;
using DAL.HR.Model.Attendance.Search;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.HR.Attendance;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DAL.HR;

namespace API.HR.Controllers.Attendance
{
    public class AttendanceSheetController : DALTATOControllerBaseController
    {
        readonly IAttendanceSheetAppService _appService;

        public AttendanceSheetController(IAttendanceSheetAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
        : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)HRPrivileges.AttendanceSheetSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] IEnumerable<TimeSheetDto> values)
        {
            try
            {
                // ToList walks the body once so that every element gets an Audit built from
                // ActionBy and ActionDate and has MDT set to ActionDate before saving; a null body
                // makes ToList throw, and the catch turns that into the error response.
                values.ToList().ForEach(value =>
                {
                    value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate);
                    value.MDT = ActionDate;
                });
                _appService.SaveTimeSheet(values);
                // The response echoes the stamped input, not anything returned by SaveTimeSheet.
                return GetOk(values);
            }
            catch (Exception ex) { return await DALTATOException.GetException(ex); }

        }

        [DALTATOPermissionAction((int)HRPrivileges.PrivilegeModifyAttendanceSave)]
        [HttpPost("SaveUserModifyAttendance")]
        public async Task<IActionResult> SaveUserModifyAttendance([FromBody] List<UserModifyAttendanceDto> values)
        {
            try
            {
                // CreatedBy and CreationDate are overwritten on every item, so values sent by the
                // client are discarded; a null list throws in the foreach and goes to the catch.
                foreach (var item in values)
                {
                    item.CreatedBy = ActionBy;
                    item.CreationDate = ActionDate;
                }
                _appService.SaveUserModifyAttendance(values);
                return GetOk(values);
            }
            catch (Exception ex) { return await DALTATOException.GetException(ex); }

        }

        [DALTATOPermissionAction((int)HRPrivileges.AttendanceSheetView)]
        [HttpPost("GetTimeSheet")]
        public async Task<IActionResult> GetTimeSheet([FromBody] SearchTimeSheetModel search)
        {

            try
            {
                // The search model reaches the service unchanged; no caller identity is added for
                // this read.
                var employeeAttendances = _appService.GetTimeSheet(search);

                return GetOk(employeeAttendances);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Unlike the save, view, close and reopen actions, no DALTATOPermissionAction attribute is
        /// attached here or on GetClosedAttendance.
        /// </summary>
        [HttpPost("GetEmployeeClosedAttandance")]
        public async Task<IActionResult> GetEmployeeClosedAttandance([FromBody] SearchTimeSheetModel search)
        {
            try
            {
                var employees = _appService.GetEmployeeClosedAttandance(search);

                return GetOk(employees);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpPost("GetClosedAttendance")]
        public async Task<IActionResult> GetClosedAttendance([FromBody] SearchTimeSheetModel search)
        {
            try
            {
                var attendances = _appService.GetClosedAttendance(search);

                return GetOk(attendances);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.PrivilegeModifyAttendanceView)]
        [HttpPost("GetUserModifyAttendance")]
        public async Task<IActionResult> GetUserModifyAttendance([FromBody] List<int> SecurityUserCodes)
        {
            try
            {
                var values = _appService.GetUserModifyAttendance(SecurityUserCodes);

                return GetOk(values);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        //reopen attendance
        [DALTATOPermissionAction((int)HRPrivileges.ReOpenAttendanceSave)]
        [HttpPost("ReOpenAttendance")]
        public async Task<IActionResult> ReOpenAttendance([FromBody] SearchTimeSheetModel search)
        {
            try
            {
                // ActionBy and ActionDate go to the service as arguments here rather than being
                // stamped onto the search model as in the save actions.
                var attendance = _appService.ReOpenAttendance(search, ActionBy, ActionDate);
                return GetOk(attendance);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        //close attendance
        [DALTATOPermissionAction((int)HRPrivileges.AttendanceSheetClose)]
        [HttpPost("CloseAttendances")]
        public async Task<IActionResult> CloseAttendances([FromBody] SearchTimeSheetModel search)
        {
            try
            {
                // Mirrors ReOpenAttendance under the close privilege; the service result is
                // returned unchanged.
                var attendance = _appService.CloseAttendances(search, ActionBy, ActionDate);
                return GetOk(attendance);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }

}
