/*
 * Serves record-keeping types over HTTP through IKeepingTypeAppService, with int ids, and adds an
 * endpoint that returns the service's next serial. Each action calls the service inside try, wraps
 * the result with GetOk, and turns any exception into the awaited response from
 * DALTATOException.GetException. Put and Post stamp Audit, set LogData from the current request,
 * then Save. Delete sets LogData, then Remove. Three GET actions, GetKeepingType, GetList and
 * GetNextSerialKeepingType, carry no permission attribute.
 */
using AutoMapper;
using BLL.HR._IAppServices;

using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Mvc;

using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;

using DALTATO.ApiCoreBase;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;

using System.Net;
using DAL.HR;

namespace API.HR.Controllers
{
    public class KeepingTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Shared by every action; writes reassign its LogData before each Save or Remove.
        /// </summary>
        private readonly IKeepingTypeAppService _appService;

        public KeepingTypeController(IKeepingTypeAppService appService, 
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : 
            base(configuration, integrationManager)
        {
            _appService = appService;
        }


        /// <summary>
        /// Has no permission attribute.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> GetKeepingType()
        {
            try
            {
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }
        

        /// <summary>
        /// Has no permission attribute and returns GetList rather than GetAll.
        /// </summary>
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
                return await DALTATOException.GetException(ex, "");
            }
        }


        /// <summary>
        /// Attribute order has no effect: permission 4342 applies together with the GET route.
        /// </summary>
        [HttpGet("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.KeepingTypeEdit)]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        /// <summary>
        /// Requires 4342, as Get by id does, plus 4344; Post takes the add code 4341 with 4344.
        /// </summary>
        [HttpPut("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.KeepingTypeEdit, (int)HRPrivileges.KeepingTypeSave)]
        public async Task<IActionResult> Put(int id, Models.HR.KeepingTypeDto value)
        {
            // Modify here against Add in Post is the only difference between the two audit
            // stamps. It runs before the try, so a failure here skips GetException.
            value.Audit = SharedKernel.Global.Dto.CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);

            try
            {
                // Set before Save so that the service writes with this request's IP address, user,
                // menu code, Windows user name and auditing flag.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [HttpPost]
        [DALTATOPermissionAction((int)HRPrivileges.KeepingTypeAdd, (int)HRPrivileges.KeepingTypeSave)]
        public async Task<IActionResult> Post([FromBody] Models.HR.KeepingTypeDto value)
        {
            value.Audit = SharedKernel.Global.Dto.CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);

            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [HttpDelete("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.KeepingTypeDelete)]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                // Same order as the writes: LogData first, then Remove. The body returned
                // afterward is the HttpStatusCode.OK value.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        /// <summary>
        /// Search requires 4340, which differs from the 4342 used by Get by id.
        /// </summary>
        [HttpPost]
        [Route("GetKeepingTypeSearch")]
        [DALTATOPermissionAction((int)HRPrivileges.KeepingTypeView)]
        public async Task<IActionResult> GetKeepingTypeSearch(QuickSearchDto search)
        {

            try
            {
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }

        /// <summary>
        /// Returns whatever GetNextSerial yields, sets no LogData and stamps no audit, so this
        /// action reads without writing anything from the controller.
        /// </summary>
        [HttpGet]
        [Route("GetNextSerialKeepingType")]
        public async Task<IActionResult> GetNextSerialKeepingType()
        {
            try
            {
                var result = _appService.GetNextSerial();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }



    }
}
