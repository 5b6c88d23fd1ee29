/*
 * Serves pension schemes over HTTP in the same shape as the other HR controllers here. Each action
 * forwards to IPensionAppService and returns the result through GetOk. Writes set the DTO's Audit
 * first, then the service's LogData, then call Save or Remove, so the service sees who acted and
 * from where. Any exception, from the service or from GetOk, is turned into a response by
 * DALTATOException.GetException rather than escaping the action.
 */
using BLL.HR._IAppServices;
using DAL.HR;
using Microsoft.AspNetCore.Mvc;
using SharedKernel.Global.Exceptions;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using Models.HR;
using System;
using System.Threading.Tasks;
using SharedKernel.Global;
using SharedKernel.Global.Dto;

namespace API.HR.Controllers
{
    public class PensionController : DALTATOControllerBaseController
    {
        /// <summary>
        /// This service is shared across the actions. LogData set by one write action is the value
        /// its Save or Remove call reads.
        /// </summary>
        private readonly IPensionAppService _appService;
        
        public PensionController(IPensionAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager) {
            _appService = appService;
        }

		[HttpGet]
        public async Task<IActionResult> GetPension()
        {
            try
            {
                // GetPension answers the bare GET on the controller route with the full set.
                // GetList below answers the "GetList" sub-route.
                var data = _appService.GetAll();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            try
            {
                var data = _appService.GetList();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.PensionEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                // The id goes to GetById as given. If the service throws because no record
                // matches, the catch turns that into the GetException result.
                var data = _appService.GetById(id);
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [DALTATOPermissionAction((int)HRPrivileges.PensionEdit, (int)HRPrivileges.PensionSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, PensionDto value)
        {
            // The audit stamp is built outside the try block from ActionBy and ActionDate. A
            // failure while building it therefore skips GetException handling.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                // LogData carries the request's IP address, user, menu code and Windows user name,
                // plus whether auditing is enabled. It must be assigned before the Save that
                // follows.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.PensionAdd, (int)HRPrivileges.PensionSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] PensionDto value)
        {
            // FillOptions.Add distinguishes this stamp from the Modify stamp that Put applies.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Save is called without an id here, which separates creating a record from Put's
                // Save(value, id).
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.PensionDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // On success the body is the HttpStatusCode.OK value. Nothing about the deleted
                // pension is returned.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [DALTATOPermissionAction((int)HRPrivileges.PensionView)]
        [HttpPost]
        [Route("GetPensionSearch")]
        public async Task<IActionResult> GetPensionSearch(QuickSearchDto search)
        {
            try
            {
                // Search arrives as a POST carrying a QuickSearchDto. The controller leaves
                // interpreting it entirely to GetAllSearch.
                var data = _appService.GetAllSearch(search);
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [HttpGet]
        [Route("GetNextSerialPension")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // The next serial is returned as the service computes it. It is not stored or
                // passed into a later Save here.
                var nextSerial = _appService.GetNextSerial();
                return GetOk(nextSerial);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
    }
}
