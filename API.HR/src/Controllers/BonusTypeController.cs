/*
 * Exposes HTTP endpoints for BonusType records over IBonusTypeAppService, each forwarding to one
 * service call and wrapping the result with GetOk. Reads return the service's result unchanged.
 * Put, Post and Delete all follow the same order: stamp Audit with the acting user and time,
 * assign LogData on the service, then call Save or Remove. Any exception inside a try block is
 * turned into the response by DALTATOException.GetException.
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
    /// Bonus Types Services Controller
    /// </summary>

    public class BonusTypeController : DALTATOControllerBaseController
    {

        /// <summary>
        /// The BonusType app service. Write actions assign its LogData immediately before calling
        /// Save or Remove.
        /// </summary>
        private readonly IBonusTypeAppService _appService;

        /// <summary>
        /// Hands configuration and the integration manager to the base controller, the source of
        /// ActionBy, ActionDate, IPAddress, MenuCode, WinUserName and IsAuditingDataEnabled.
        /// </summary>
        public BonusTypeController(IBonusTypeAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// Get List of BonusType
        /// </summary>
        /// <returns>List of BonusType</returns>
        [HttpGet]
        public async Task<IActionResult> GetBonusType()
        {
            try
            {
                // Base GET route backed by GetAll. GetList below is a separate service method.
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
                // Returns GetList's result without change.
                var result = _appService.GetList();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Get object of BonusType
        /// </summary>
        /// <param name="id">Id of BonusType</param>
        /// <returns>Object of type BonusTypeListDto</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BonusTypeEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                // The route id binds as an int and goes straight to GetById.
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Update BonusType
        /// </summary>
        /// <param name="id">Id of BonusType</param>
        /// <param name="value">Object of type BonusTypeDto</param>
        /// <returns>Object of type BonusTypeDto</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BonusTypeEdit, (int)HRPrivileges.BonusTypeSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, BonusTypeDto value)
        {
            // Stamps the acting user and time with FillOptions.Modify, replacing any Audit value
            // supplied by the client.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);
            try
            {
                // Assigned before Save so the update is logged with the caller's IP address, user,
                // menu code and Windows user name.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The update overload receives the route id and the body separately, and nothing
                // here checks that they refer to the same BonusType.
                _appService.Save(value, id);
                // Echoes the submitted BonusTypeDto, now carrying its Audit stamp, instead of
                // reloading it.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Add new BonusType
        /// </summary>
        /// <param name="value">Object of type BonusTypeDto</param>
        /// <returns>Object of type BonusTypeDto</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BonusTypeAdd, (int)HRPrivileges.BonusTypeSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] BonusTypeDto value)
        {
            // FillOptions.Add marks the stamp as a creation.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);

            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Add path: the one-argument Save has no route id to use.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Delete BonusType
        /// </summary>
        /// <param name="id">Id of BonusType</param>
        /// <returns>OK</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BonusTypeDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                // Set before Remove so the delete is audit-logged with the acting user and request
                // details.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The response payload is the HttpStatusCode.OK enum value rather than the deleted
                // BonusType.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.BonusTypeView)]
        [HttpPost]
        [Route("GetBonusTypeSearch")]
        public async Task<IActionResult> GetBonusTypeSearch(SharedKernel.Global.Dto.QuickSearchDto search)
        {
            try
            {
                // The fully qualified parameter type is the same QuickSearchDto imported at the
                // top, passed unchanged to GetAllSearch.
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpGet]
        [Route("GetNextSerialBonusType")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // Served under the route GetNextSerialBonusType, and it returns whatever serial
                // the service computes.
                var result = _appService.GetNextSerial();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }
}
