/*
 * Exposes HTTP endpoints for BonusGift records over IBonusGiftAppService, covering listing,
 * lookup, add, update, delete, paged search and next serial. Each action makes a single service
 * call and wraps the outcome with GetOk. Writes first stamp Audit, then assign LogData on the
 * service, then call Save or Remove, so every change is recorded with the acting user. Any
 * exception inside a try block becomes the response produced by DALTATOException.GetException.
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
    /// Bonus Gift Definitions
    /// </summary>

    public class BonusGiftController : DALTATOControllerBaseController
    {

        /// <summary>
        /// The BonusGift app service. Its LogData property is written by each write action just
        /// before the service is called.
        /// </summary>
        private readonly IBonusGiftAppService _appService;

        /// <summary>
        /// Configuration and the integration manager go to the base controller, which provides the
        /// inherited ActionBy, ActionDate and request details.
        /// </summary>
        public BonusGiftController(IBonusGiftAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// Get List of BonusGift
        /// </summary>
        /// <returns>List of BonusGift</returns>
        [HttpGet]
        public async Task<IActionResult> GetBonusGift()
        {
            try
            {
                // Base GET route returning GetAll. The GetList route below calls a different
                // service method.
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
                // Returns GetList's result unchanged.
                var result = _appService.GetList();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// Get object of BonusGift
        /// </summary>
        /// <param name="id">Id of BonusGift</param>
        /// <returns>Object of type BonusGiftDto</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BonusGiftEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                // The int id from the route is passed directly to GetById, and the service's
                // answer is wrapped in GetOk.
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Update BonusGift
        /// </summary>
        /// <param name="id">Id of BonusGift</param>
        /// <param name="value">Object of type BonusGiftDto</param>
        /// <returns>Object of type BonusGiftDto</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BonusGiftEdit, (int)HRPrivileges.BonusGiftSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, BonusGiftDto value)
        {
            // FillOptions.Modify stamps the acting user and time as an update, overwriting any
            // Audit value in the request body.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);
            try
            {
                // Must precede Save so the update is audit-logged with the caller's IP address,
                // user, menu code and Windows user name.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The update overload of Save takes the route id alongside the DTO, and the two
                // are not reconciled here.
                _appService.Save(value, id);
                // Returns the submitted BonusGiftDto with its new Audit stamp rather than a fresh
                // read.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Add new BonusGift
        /// </summary>
        /// <param name="value">Object of type BonusGiftDto</param>
        /// <returns>Object of type BonusGiftDto</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BonusGiftAdd, (int)HRPrivileges.BonusGiftSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] BonusGiftDto value)
        {
            // FillOptions.Add records the acting user and time as the creation stamp.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);

            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The single-argument Save adds a new BonusGift, since there is no route id on
                // this path.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Delete BonusGift
        /// </summary>
        /// <param name="id">Id of BonusGift</param>
        /// <returns>OK</returns>
        [DALTATOPermissionAction((int)HRPrivileges.BonusGiftDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                // Set before Remove so the deletion is logged with the acting user.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Responds with the HttpStatusCode.OK value itself, not with the deleted record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.BonusGiftView)]
        [HttpPost]
        [Route("GetBonusGiftSearch")]
        public async Task<IActionResult> GetBonusGiftSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto from the request body goes straight to GetAllSearch, and the
                // paged result is returned as is.
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpGet]
        [Route("GetNextSerialBonusGift")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // Returns the next serial from the service under the route GetNextSerialBonusGift.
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
