/*
 * Maps HTTP requests for health ID types onto IHealthIDTypeAppService and wraps each result with
 * GetOk. The view, edit, add, save and delete privileges from HRPrivileges guard the listing,
 * lookup, write and search actions, while GetList carries none. Put and Post fill an audit block
 * on the DTO and set LogData on the service before Save. Delete sets LogData before Remove. Each
 * action catches any exception and awaits DALTATOException.GetException to build the returned
 * ObjectResult. Ids are int in every action.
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
    public class HealthIDTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The service every action calls. The write actions set its LogData right before invoking
        /// it, so that order has to be kept.
        /// </summary>
        private readonly IHealthIDTypeAppService _appService;

        public HealthIDTypeController(IHealthIDTypeAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            this._appService = appService;
        }

        /// <summary>
        /// HealthIDTypeView guards both this listing and the quick search.
        /// </summary>
        [DALTATOPermissionActionAttribute((int)HRPrivileges.HealthIDTypeView)]
        [HttpGet]
        public async Task<IActionResult> GetHealthIDType()
        {
            try
            {
                // The service call is synchronous, and the method awaits only inside the catch.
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
        /// This action has no permission attribute and returns GetList's result directly.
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
        /// Fetching one type by int id requires the Edit code rather than View.
        /// </summary>
        [DALTATOPermissionActionAttribute((int)HRPrivileges.HealthIDTypeEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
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

        [DALTATOPermissionActionAttribute((int)HRPrivileges.HealthIDTypeEdit, (int)HRPrivileges.HealthIDTypeSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, HealthIDTypeDto value)
        {
            // FillOptions.Modify builds the audit block from ActionBy and ActionDate. It runs
            // before the try, so a failure here, such as a null value, skips the catch.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                this._appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id is handed to Save beside the DTO, and the DTO itself is echoed
                // back.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.HealthIDTypeAdd, (int)HRPrivileges.HealthIDTypeSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] HealthIDTypeDto value)
        {

            // FillOptions.Add records a creation, and this line is likewise outside the try.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                this._appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The one-argument Save is the insert path.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.HealthIDTypeDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {

            try
            {
                // Caller details are placed on the service before Remove, matching the save
                // actions.
                this._appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
        
                _appService.Remove(id);
                // The response body is the HttpStatusCode.OK value rather than the deleted type.
                return GetOk(HttpStatusCode.OK);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.HealthIDTypeView)]
        [HttpPost]
        [Route("GetHealthIDTypeSearch")]
        public async Task<IActionResult> GetHealthIDTypeSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is passed unchanged to GetAllSearch, and its result is
                // returned through GetOk.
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
