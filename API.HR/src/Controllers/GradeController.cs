/*
 * Serves the grade reference list over HTTP by forwarding each action to an injected grade
 * application service and wrapping its answer with GetOk. Reads pass straight through. Put and
 * Post first attach an audit record to the DTO, marked Modify or Add. Put, Post and Delete then
 * all assign the service a new LogData from the base controller's caller values before calling
 * Save or Remove. Every action converts any exception into a response through the shared exception
 * helper.
 */
using BLL.HR._IAppServices;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.HR;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Net;
using System.Threading.Tasks;
using DAL.HR;

namespace API.HR.Controllers
{
    /// <summary>
    /// Permission codes sit on each action rather than on the class, and GetList and GetNextSerial
    /// have no permission attribute at all.
    /// </summary>
    public class GradeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The controller writes LogData onto this service on every write, so Save and Remove
        /// depend on that assignment having happened first in the same request.
        /// </summary>
        private readonly IGradeAppService _appService;

        public GradeController
        (
            IGradeAppService appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager
        ) : base
        (
            configuration, integrationManager
        )
        {
            _appService = appService;
        }
        /// <summary>
        /// Returns everything GetAll yields. Despite the async signature, the service is called
        /// synchronously.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.GradesView)]
        [HttpGet]
        public async Task<IActionResult> GetGrade()
        {
            try
            {
                var res = _appService.GetAll();
                return GetOk(res);
            }
            catch (Exception ex)
            {
                // All exceptions, whatever their type, are handed to GetException, and its result
                // is awaited and returned as the response.
                return await DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            try
            {
                var res = _appService.GetList();
                return GetOk(res);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// The int id comes from the route segment. GetById decides what an unknown id returns.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.GradesEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var res = _appService.GetById(id);
                return GetOk(res);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Put shares code 4179 with Get and code 4181 with Post.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.GradesEdit, (int)HRPrivileges.GradesSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, GradeDto value)
        {
            // The audit is built before the try, so a failure while building it is not caught by
            // this action's handler.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                // Assigning LogData before Save lets the service see who made the change and from
                // which address and menu.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                // Echoes the DTO object passed to Save, audit included, rather than reloading the
                // grade.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// Post takes the DTO from the body explicitly and has no route id to pass.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.GradesAdd, (int)HRPrivileges.GradesSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] GradeDto value)
        {
            // FillOptions.Add builds a creation audit, in contrast with Modify on Put.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Calls Save without an id, the overload used for inserts.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Remove runs only after LogData is set, keeping deletes recorded like saves.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.GradesDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Sends the HttpStatusCode.OK value as the body instead of any data about the
                // deleted grade.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// The search criteria arrive as a QuickSearchDto in a POST and go to GetAllSearch
        /// untouched. The permission code is the same as GetGrade's.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.GradesView)]
        [HttpPost]
        [Route("GetGradeSearch")]
        public async Task<IActionResult> GetGradeSearch(QuickSearchDto search)
        {
            try
            {
                var res = _appService.GetAllSearch(search);
                return GetOk(res);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Returns GetNextSerial's value directly, with no logging setup and no write performed
        /// here.
        /// </summary>
        [HttpGet]
        [Route("GetNextSerialGrade")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                var res = _appService.GetNextSerial();
                return GetOk(res);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }
}
