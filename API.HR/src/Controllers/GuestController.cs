/*
 * Handles HTTP requests for guests by passing each one to IGuestAppService and returning the
 * service's result through GetOk. Listing, lookup, search, insert, update and delete are each
 * guarded by a HRPrivileges code, while GetList declares none. Before Save or Remove, the write
 * actions set LogData on the service, and Put and Post also attach an audit block to the DTO. Any
 * exception caught in an action's try becomes the ObjectResult produced by awaiting
 * DALTATOException.GetException.
 */
using DAL.HR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using BLL.HR._IAppServices;
using Microsoft.Extensions.Configuration;
using Models.HR;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Filters;
using SharedKernel.Global.Exceptions;
using Microsoft.AspNetCore.Authorization;
using System.Net;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;
using DALTATO.ApiCoreBase;

namespace API.HR.Controllers
{
    public class GuestController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The single injected service. Its LogData property is set just before each Save or Remove
        /// call.
        /// </summary>
        private readonly IGuestAppService _appService;

        public GuestController(IGuestAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            this._appService = appService;
        }

        /// <summary>
        /// The GuestView code guards this full listing and the search action.
        /// </summary>
        [DALTATOPermissionActionAttribute((int)HRPrivileges.GuestView)]
        [HttpGet]
        public async Task<IActionResult> GetGuest()
        {
            try
            {
                // GetAll is called synchronously, so the only await in this method is in the
                // catch.
                var result = this._appService.GetAll();
                return GetOk(result);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        /// <summary>
        /// This action declares no permission attribute.
        /// </summary>
        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            try
            {
                var result = this._appService.GetList();
                return GetOk(result);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        /// <summary>
        /// A single guest by id requires GuestEdit. The byte id restricts requests to 0 to 255.
        /// </summary>
        [DALTATOPermissionActionAttribute((int)HRPrivileges.GuestEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {

            try
            {
                var result = this._appService.GetById(id);
                return GetOk(result);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.GuestEdit, (int)HRPrivileges.GuestSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, GuestDto value)
        {
            // The audit block uses FillOptions.Modify with the caller's ActionBy and ActionDate.
            // Because it sits before the try, a null value throws outside the catch.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                this._appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id and the DTO go to Save separately, without being compared here. The
                // response is the request DTO with its audit block.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.GuestAdd, (int)HRPrivileges.GuestSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] GuestDto value)
        {

            // This is the same stamping as Put but with FillOptions.Add, and it is also outside
            // the try.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                this._appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Without an id argument, Save takes the insert path.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.GuestDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {

            try
            {
                // LogData is assigned first so that the caller details are on the service when
                // Remove runs.
                this._appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
        
                _appService.Remove(id);
                // The body carries the HttpStatusCode.OK value, not the removed guest.
                return GetOk(HttpStatusCode.OK);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.GuestView)]
        [HttpPost]
        [Route("GetGuestSearch")]
        public async Task<IActionResult> GetGuestSearch(QuickSearchDto search)
        {
            try
            {
                // The search criteria go to GetAllSearch unchanged, and its result is returned as
                // is.
                var result = this._appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

    }
}
