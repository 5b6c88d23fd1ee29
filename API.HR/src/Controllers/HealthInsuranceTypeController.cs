/*
 * Serves health insurance types over HTTP by passing each request to
 * IHealthInsuranceTypeAppService and wrapping the result with GetOk. Every action runs its service
 * call inside try and turns any exception into the response built by
 * DALTATOException.GetException. That is the only awaited step, since the service calls are
 * synchronous. Writes keep a fixed order: stamp Audit on the incoming dto, set LogData on the
 * service from the base controller's request values, then call Save or Remove.
 */
using AutoMapper;
using BLL.HR._IAppServices;

using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Mvc;

using Models.HR;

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
    public class HealthInsuranceTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Shared by every action; the write actions overwrite its LogData just before each Save or
        /// Remove.
        /// </summary>
        private readonly IHealthInsuranceTypeAppService _appService;

        public HealthInsuranceTypeController(IHealthInsuranceTypeAppService appService, 
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : 
            base(configuration, integrationManager)
        {
            _appService = appService;
        }


        /// <summary>
        /// Returns the full GetAll result and requires the same permission code, 4079, as the
        /// search action below.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.HealthInsuranceTypeView)]
        [HttpGet]
        public async Task<IActionResult> GetHealthInsuranceType()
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
        /// Carries no permission attribute, unlike the other actions, and returns GetList rather
        /// than GetAll.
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


        [DALTATOPermissionAction((int)HRPrivileges.HealthInsuranceTypeEdit)]
        [HttpGet("{id}")]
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
        /// Lists 4081, the same code as Get by id, and 4083, which Post also lists.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.HealthInsuranceTypeEdit, (int)HRPrivileges.HealthInsuranceTypeSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, HealthInsuranceTypeDto value)
        {
            // Put passes FillOptions.Modify and Post passes FillOptions.Add. This line sits
            // before the try, so an exception here does not go through GetException.
            value.Audit = SharedKernel.Global.Dto.CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);

            try
            {
                // Set before Save so that the write runs with this request's IP address, user,
                // menu code, Windows user name and auditing switch.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                // Echoes back the incoming dto, including the Audit stamp set above.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.HealthInsuranceTypeAdd, (int)HRPrivileges.HealthInsuranceTypeSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] HealthInsuranceTypeDto value)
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


        [DALTATOPermissionAction((int)HRPrivileges.HealthInsuranceTypeDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The body is the HttpStatusCode.OK value itself, not the removed record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.HealthInsuranceTypeView)]
        [HttpPost]
        [Route("GetHealthInsuranceTypeSearch")]
        public async Task<IActionResult> GetHealthInsuranceTypeSearch(QuickSearchDto search)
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


    }
}
