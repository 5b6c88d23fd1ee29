/*
 * Serves installment-type reference records over HTTP through the injected
 * IInstallmentTypeAppService, returning each result through GetOk. Any exception raised inside a
 * try block becomes the response via DALTATOException.GetException. Put and Post first build an
 * Audit stamp on the DTO from ActionBy and ActionDate. Put, Post and Delete then set LogData on
 * the service before calling Save or Remove, so the request's audit context is in place when the
 * service writes. Ids here are int, and the single-record, write and search actions are gated by
 * DALTATOPermissionAction codes.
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
    public class InstallmentTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// This one service instance receives LogData per write request; the service reads it from
        /// the property, not from a Save or Remove argument.
        /// </summary>
        private readonly IInstallmentTypeAppService _appService;

        public InstallmentTypeController(IInstallmentTypeAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [HttpGet]
        public async Task<IActionResult> GetInstallmentType()
        {
            try
            {
                // The work is synchronous; await appears only in the catch block.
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
                // Like the parameterless GET above, this route has no DALTATOPermissionAction
                // attribute.
                var result = _appService.GetList();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.InsuranceTypeEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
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

        [DALTATOPermissionAction((int)HRPrivileges.InsuranceTypeEdit)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, InstallmentTypeDto value)
        {
            // The stamp is created outside the try block, so an exception thrown here escapes the
            // DALTATOException.GetException handling.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

            try
            {
                // Assigning LogData before Save is required so the write carries the caller's IP,
                // user, menu code, Windows user and auditing flag.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Passing the id selects the update path of Save, and the DTO is echoed back with
                // its Audit filled.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.InsuranceTypeSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] InstallmentTypeDto value)
        {
            // Add, rather than Modify, tells CreateModifyDto to fill the stamp for a
            // new record.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);

            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Save is called without an id, so this is the create path.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.InsuranceTypeDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                // LogData is set before Remove for the same reason as in Put.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);

                // The HttpStatusCode.OK value is returned as the payload once Remove completes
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
        [Route("GetInstallmentTypeSearch")]
        public async Task<IActionResult> GetInstallmentTypeSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is forwarded as is; the criteria are applied inside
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
        [Route("GetNextSerialInstallmentType")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // No permission attribute applies here. The service alone computes the suggested
                // serial.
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
