/*
 * Serves the fine specialization reference list over HTTP. Each action hands the request to an
 * injected application service and wraps the result with the base controller's GetOk. Write
 * actions take extra steps in a fixed order. First they stamp the incoming DTO with an audit
 * record built from the base controller's ActionBy and ActionDate. Then they give the service a
 * fresh LogData built from the caller's details. Only after that do they call Save or Remove. Read
 * actions skip both steps.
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
    /// Most actions carry a permission attribute with their own numeric codes, but GetList and
    /// GetNextSerial carry none.
    /// </summary>
    public class FineSpecializationController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The write actions assign LogData on this service just before calling it, so that
        /// property carries the current request's caller details into Save and Remove.
        /// </summary>
        private readonly IFineSpecializationAppService _appService;

        public FineSpecializationController
        (
            IFineSpecializationAppService appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager
        ) : base
        (
            configuration, integrationManager
        )
        {
            _appService = appService;
        }
        /// <summary>
        /// Returns GetAll's result unfiltered. The service call is synchronous, and the only await
        /// in any action is on the exception path.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.FineSpecializationView)]
        [HttpGet]
        public async Task<IActionResult> GetFineSpecialization()
        {
            try
            {
                var res = _appService.GetAll();
                return GetOk(res);
            }
            catch (Exception ex)
            {
                // Any exception type lands here and becomes the response returned by the shared
                // exception helper, so none escapes the action.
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
        /// Looks up one record by the int id bound from the route. What comes back for an unknown
        /// id depends on GetById.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.FineSpecializationEdit)]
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
        /// The route id is passed to the two-argument Save alongside the body DTO. It is not copied
        /// into the DTO here.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.FineSpecializationEdit, (int)HRPrivileges.FineSpecializationSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, FineSpecializationDto value)
        {
            // This step sits outside the try block, so an exception from CreateFactory bypasses
            // the catch below.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                // LogData has to be set before Save so the service sees this request's IP address,
                // user, menu code and Windows user name. IsAuditingDataEnabled goes along with
                // them.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                // The response body is the same DTO object that was handed to Save, with its audit
                // attached, rather than a record read back afterwards.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        [DALTATOPermissionAction((int)HRPrivileges.FineSpecializationAdd, (int)HRPrivileges.FineSpecializationSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] FineSpecializationDto value)
        {
            // FillOptions.Add marks the audit as a creation, where Put uses Modify.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The one-argument Save, with no id, is the overload used for new records.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Deleting also sets LogData first, so Remove receives the same caller details as Save.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.FineSpecializationDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The payload is the HttpStatusCode.OK enum value itself, not the removed record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// The QuickSearchDto is passed unchanged to GetAllSearch. This action carries code 4183,
        /// the same as GetFineSpecialization.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.FineSpecializationView)]
        [HttpPost]
        [Route("GetFineSpecializationSearch")]
        public async Task<IActionResult> GetFineSpecializationSearch(QuickSearchDto search)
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
        /// Returns the service's next serial as is. This action neither sets LogData nor writes
        /// anything itself.
        /// </summary>
        [HttpGet]
        [Route("GetNextSerialFineSpecialization")]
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
