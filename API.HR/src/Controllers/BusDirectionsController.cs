/*
 * Serves HTTP endpoints that list, search, read, create, update and delete bus direction records,
 * passing each request to an injected application service. Every action wraps its service call in
 * try/catch and hands any exception to DALTATOException.GetException, whose awaited result becomes
 * the response. Writes first stamp the DTO's Audit from base-controller values and set the
 * service's LogData, then call Save or Remove. Keys are bytes.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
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
    public class BusDirectionsController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The one service every action delegates to; write actions overwrite its LogData property
        /// on each request.
        /// </summary>
        private readonly BLL.HR._IAppServices.IBusDirectionsAppService _appService;

        public BusDirectionsController(BLL.HR._IAppServices.IBusDirectionsAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)HRPrivileges.BusDirectionsView)]
        [HttpGet]
        public async Task<IActionResult> GetBusDirections()
        {
            try
            {
                var res = _appService.GetAll();
                return GetOk(res);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Unlike the other actions in this class, the lookup list carries no permission attribute.
        /// </summary>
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
        /// Reading a single record is gated by the Edit privilege, not View; a route value that
        /// does not fit a byte, such as 300, cannot bind to id.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.BusDirectionsEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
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
        /// Both Edit and Save privileges are listed; how the attribute combines several ids is
        /// decided by the attribute itself.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.BusDirectionsEdit, (int)HRPrivileges.BusDirectionsSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, Models.HR.BusDirectionsDto value)
        {
            // Audit is filled with FillOptions.Modify before the try block, so an exception thrown
            // here does not pass through GetException.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

            try
            {
                // LogData is set on the shared service just before Save so the write sees this
                // request's IP address, user, menu code and auditing flag.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id goes alongside the DTO; the response echoes the DTO as received
                // plus its new Audit, not anything returned by the service.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.BusDirectionsAdd, (int)HRPrivileges.BusDirectionsSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] Models.HR.BusDirectionsDto value)
        {
            // Post differs from Put only in stamping with FillOptions.Add and calling Save without
            // an id.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.BusDirectionsDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);

                // The response body is the HttpStatusCode.OK enum value given to GetOk, not the
                // removed record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.BusDirectionsView)]
        [HttpPost]
        [Route("GetBusDirectionsSearch")]
        public async Task<IActionResult> GetBusDirectionsSearch(QuickSearchDto search)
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
    }
}
