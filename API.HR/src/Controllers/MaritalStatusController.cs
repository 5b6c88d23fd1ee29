/*
 * Serves marital-status reference records over HTTP by delegating each action to the injected
 * IMaritalStatusAppService and wrapping its result with GetOk. Exceptions thrown inside the try
 * blocks become the response through DALTATOException.GetException. Write actions first attach an
 * Audit stamp built from ActionBy and ActionDate. They then set LogData on the service before Save
 * or Remove, so that call sees the request's audit context. The single-record, write and search
 * actions are gated by DALTATOPermissionAction codes, while the list and next-serial actions have
 * none.
 */
using System.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using BLL.HR._IAppServices;
using Models.HR;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using DAL.HR;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using DALTATO.ExtensionMethods.Paging;


namespace API.HR.Controllers
{
    public class MaritalStatusController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Write actions set LogData on this service instance rather than passing it to Save or
        /// Remove, so the assignment must come first.
        /// </summary>
        private readonly IMaritalStatusAppService _appService;

        public MaritalStatusController(IMaritalStatusAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [HttpGet]
        public async Task<IActionResult> GetMaritalStatus()
        {
            try
            {
                // The service call is synchronous; the action is async only for the awaited
                // exception translation.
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

        [DALTATOPermissionAction((int)HRPrivileges.MaritalStatusEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            try
            {
                var entity = _appService.GetById(id);
                return GetOk(entity);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.MaritalStatusEdit, (int)HRPrivileges.MaritalStatusSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, MaritalStatusDto value)
        {
            // This sits outside the try block, so an exception while building the stamp is not
            // converted by DALTATOException.GetException. Modify selects the modification
            // fill.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

            try
            {
                // Setting LogData before Save gives the service the IP, user, menu code, Windows
                // user and auditing flag for this request.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id selects the update path of Save, and the submitted DTO is returned
                // with its Audit rather than being reloaded.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.MaritalStatusAdd, (int)HRPrivileges.MaritalStatusSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] MaritalStatusDto value)
        {
            // Add makes CreateModifyDto fill the stamp for a newly created record.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);

            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Calling Save without an id is the create path.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.MaritalStatusDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                // LogData is set before Remove so the deletion is recorded with the request's
                // context.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);

                // The HttpStatusCode.OK value is the body, returned only after Remove completes
                // without throwing.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.InsuranceTypeView)]
        [HttpPost]
        [Route("GetMaritalStatusSearch")]
        public async Task<IActionResult> GetMaritalStatusSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is handed to GetAllSearch unchanged, and the criteria are
                // applied there.
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpGet]
        [Route("GetNextSerialMaritalStatus")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // No DALTATOPermissionAction attribute is applied here, and the suggested serial
                // comes entirely from the service.
                var nextSerial = _appService.GetNextSerial();
                return GetOk(nextSerial);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }
}
