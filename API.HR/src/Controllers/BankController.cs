/*
 * Exposes HTTP endpoints for Bank records over IBankAppService, and each action forwards to one
 * app-service call and wraps its result with GetOk. Reads pass straight through to the service.
 * Writes run in a fixed order: first stamp the DTO's Audit with the acting user and time, then
 * assign LogData on the service, then call Save or Remove. Inside every try block, any exception
 * goes to DALTATOException.GetException, and its awaited result becomes the HTTP response.
 */
using BLL.HR._IAppServices;
using DAL.HR;
using Microsoft.AspNetCore.Mvc;
using Models.HR;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using System.Net;
using SharedKernel.Global.Dto;
using Microsoft.Extensions.Configuration;
using DALTATO.Integration;
namespace API.HR.Controllers
{
    /// <summary>
    /// Banks Definitions Controller
    /// </summary>

    public class BankController : DALTATOControllerBaseController
    {

        /// <summary>
        /// One app service holds the Bank logic. The write actions also assign its LogData property
        /// before each call, so it carries the audit context of the current request.
        /// </summary>
        private readonly IBankAppService _appService;

        /// <summary>
        /// Passes configuration and the integration manager to the base controller. ActionBy,
        /// ActionDate, IPAddress, MenuCode, WinUserName and IsAuditingDataEnabled used below are
        /// inherited from DALTATOControllerBaseController.
        /// </summary>
        public BankController(IBankAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// Get List of Bank
        /// </summary>
        /// <returns>List of Bank</returns>
        [HttpGet]
        public async Task<IActionResult> GetBank()
        {
            try
            {
                // Serves the controller's base GET route with GetAll. GetList in the next action
                // is a separate service call.
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            try
            {
                var result = _appService.GetList();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get object of Bank
        /// </summary>
        /// <param name="id">code of Bank</param>
        /// <returns>Object of type BankDto</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BankEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            try
            {
                // The route value binds to a byte, so only Bank codes 0 to 255 can be requested.
                // For example, a code of 300 cannot be expressed. The lookup result goes back
                // unchanged through GetOk.
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Update Bank
        /// </summary>
        /// <param name="id">code of Bank</param>
        /// <param name="value">Object of type BankDto</param>
        /// <returns>Object of type BankDto</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BankEdit, (int)HRPrivileges.BankSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, BankDto value)
        {
            // Builds Audit from the inherited acting user and time with FillOptions.Modify,
            // replacing any Audit value the client posted.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);
            try
            {
                // LogData must be set before Save so the change is logged with the caller's IP
                // address, user, menu code and Windows user name, together with the
                // IsAuditingDataEnabled flag.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The two-argument Save is the update path. The route id and the body are passed
                // separately and are not compared with each other here.
                _appService.Save(value, id);
                // Responds with the same DTO object that was submitted, now carrying its Audit
                // stamp, rather than a reloaded Bank.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Add new Bank
        /// </summary>
        /// <param name="value">Object of type BankDto</param>
        /// <returns>Object of type BankDto</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BankAdd, (int)HRPrivileges.BankSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] BankDto value)
        {
            // Same stamping as Put, but FillOptions.Add marks the record as newly created.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);

            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The single-argument Save is the add path. No route id exists, so any key has to
                // come from the DTO or from the service.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Delete Bank
        /// </summary>
        /// <param name="id">Code of Bank</param>
        /// <returns>OK</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BankDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The payload is the HttpStatusCode.OK enum value, not the removed record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.BankView)]
        [HttpPost]
        [Route("GetBankSearch")]
        public async Task<IActionResult> GetBankSearch(QuickSearchDto search)
        {
            try
            {
                // Paged search: the QuickSearchDto from the request body is passed unchanged to
                // GetAllSearch.
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpGet]
        [Route("GetNextSerialBank")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // Exposed under the route GetNextSerialBank, while the action name GetNextSerial
                // matches the other controllers.
                var result = _appService.GetNextSerial();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }


        [HttpGet]
        [Route("GetExportFileType")]
        public async Task<IActionResult> GetExportFileType()
        {
            try
            {
                // The GetExportFileType route is served by GetBankFileDesign, so the route name
                // and the service method name differ.
                var result = _appService.GetBankFileDesign();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }
}
