/*
 * Serves insurance-type reference records over HTTP through IInsuranceTypeAppService, sending each
 * result through GetOk. Exceptions raised inside the try blocks are converted by
 * DALTATOException.GetException. On Put and Post the controller first stamps the DTO's Audit from
 * ActionBy and ActionDate. For Put, Post and Delete it sets LogData on the service before Save or
 * Remove, so the write sees the request's audit context. Unlike the other reference-data
 * controllers, search here takes InsuranceTypeAPiSearchDto instead of QuickSearchDto.
 */
using System.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using BLL.HR._IAppServices.BasicData.HumanResource;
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
    public class InsuranceTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The service comes from the BasicData.HumanResource interface namespace. LogData is
        /// assigned onto it per write request.
        /// </summary>
        private readonly IInsuranceTypeAppService _appService;

        public InsuranceTypeController(IInsuranceTypeAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [HttpGet]
        public async Task<IActionResult> GetInsuranceType()
        {
            try
            {
                // The call runs synchronously; await is only used when translating an exception.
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

        [DALTATOPermissionAction((int)HRPrivileges.InsuranceTypeEdit)]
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

        [DALTATOPermissionAction((int)HRPrivileges.InsuranceTypeEdit, (int)HRPrivileges.InsuranceTypeSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, InsuranceTypeDto value)
        {
            // This is built before the try block, so an exception here is not converted by
            // DALTATOException.GetException. Modify selects the modification fill.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

            try
            {
                // LogData must be in place before Save, so the service has the IP, user, menu
                // code, Windows user and auditing flag for this request.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id and the body DTO are passed separately, and the response echoes the
                // DTO with its Audit, not a re-read record.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.InsuranceTypeAdd, (int)HRPrivileges.InsuranceTypeSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] InsuranceTypeDto value)
        {
            // Add makes CreateModifyDto fill the stamp for a new record.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);

            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Save without an id takes the create path.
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
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                // LogData is set before Remove so the deletion carries the request's audit
                // context.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);

                // The HttpStatusCode.OK value is returned as the body after Remove succeeds.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.InsuranceTypeView)]
        [HttpPost]
        [Route("GetInsuranceTypeSearch")]
        public async Task<IActionResult> GetInsuranceTypeSearch(InsuranceTypeAPiSearchDto search)
        {
            try
            {
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpGet]
        [Route("GetNextSerialInsuranceType")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // The action carries no DALTATOPermissionAction attribute, and the service
                // computes the suggested serial.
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
