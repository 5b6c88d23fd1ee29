/*
 * Serves the language reference list over HTTP through an injected language application service,
 * returning results via the base controller's GetOk. Put and Post stamp the DTO with an audit from
 * ActionBy and ActionDate. Put, Post and Delete then give the service a LogData built from the
 * request's caller details. Only after that do they call Save or Remove, so the service holds
 * those details when it writes. Any exception in an action is turned into the response by the
 * shared exception helper.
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
    /// Each action lists its own permission codes, while GetList and GetNextSerial are left without
    /// a permission attribute.
    /// </summary>
    public class LanguageController : DALTATOControllerBaseController
    {
        /// <summary>
        /// LogData on this service is set by the controller immediately before each write call.
        /// Read actions never touch it.
        /// </summary>
        private readonly ILanguageAppService _appService;

        public LanguageController
        (
            ILanguageAppService appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager
        ) : base
        (
            configuration, integrationManager
        )
        {
            _appService = appService;
        }
        /// <summary>
        /// Passes GetAll's result straight back. The call is synchronous even though the method is
        /// async.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.LanguagesView)]
        [HttpGet]
        public async Task<IActionResult> GetLanguage()
        {
            try
            {
                var res = _appService.GetAll();
                return GetOk(res);
            }
            catch (Exception ex)
            {
                // Catches every exception type, so the response always comes from GetException
                // when anything fails.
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
        /// Fetches one language by the int id from the route. The outcome for a missing id is up to
        /// GetById.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.LanguagesEdit)]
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
        /// Put lists codes 4154 and 4157, and it passes the route id and the DTO separately to the
        /// two-argument Save.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.LanguagesAdd, (int)HRPrivileges.LanguagesSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, LanguageDto value)
        {
            // Because this assignment is outside the try block, an exception from CreateFactory is
            // not handled by the catch below.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                // Setting LogData before Save is what gives the service the IP address, user, menu
                // code, Windows user name and auditing flag for this change.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                // Returns the very DTO given to Save, audit included, not a freshly loaded
                // language.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// Post lists codes 4155 and 4157. Code 4155 also appears on Get.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.LanguagesEdit, (int)HRPrivileges.LanguagesSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] LanguageDto value)
        {
            // The audit here uses FillOptions.Add, marking a new record rather than a
            // modification.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Save is called with no id, the form used to add a record.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Delete sets LogData before Remove, in the same order the write actions use.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.LanguagesDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The body is the HttpStatusCode.OK enum value, not the deleted record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// Runs the QuickSearchDto through GetAllSearch as received. It uses the same permission
        /// code as GetLanguage.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.LanguagesView)]
        [HttpPost]
        [Route("GetLanguageSearch")]
        public async Task<IActionResult> GetLanguageSearch(QuickSearchDto search)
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
        /// Hands back the next serial from the service without preparing LogData or writing
        /// anything.
        /// </summary>
        [HttpGet]
        [Route("GetNextSerialLanguage")]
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
