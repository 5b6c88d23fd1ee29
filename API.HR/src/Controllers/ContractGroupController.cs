/*
 * Handles HTTP requests for contract groups, whose payload type is SubContractGroupsDto, by
 * calling IContractGroupsAppService and returning the outcome through GetOk. Each action catches
 * any exception and returns whatever DALTATOException.GetException produces. Saves also copy
 * ActionDate into the DTO's MDT field alongside the audit record. After that, LogData is attached
 * and Save runs. Unlike the other controllers in this folder, it has no next-serial endpoint.
 */
using Microsoft.AspNetCore.Mvc;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using SharedKernel.Global.Exceptions;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;
using Microsoft.Extensions.Configuration;
using BLL.HR._IAppServices;
using System.Net;
using DAL.HR;

namespace API.HR.Controllers
{
    /// <summary>
    /// Request-context properties and GetOk are inherited from DALTATOControllerBaseController.
    /// </summary>
    public class ContractGroupController : DALTATOControllerBaseController
    {

        /// <summary>
        /// Single service instance for the controller; its LogData is reassigned by every write
        /// action before the write.
        /// </summary>
        private readonly IContractGroupsAppService _appService;

        public ContractGroupController(IContractGroupsAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// Requires ContractGroupView; the GetAll result is returned without changes.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractGroupView)]
        [HttpGet]
        public async Task<IActionResult> GetContractGroup()
        {

            try
            {

                var result = _appService.GetAll();
                return GetOk(result);
            }

            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// No DALTATOPermissionAction is applied to this list endpoint.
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
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// The single-record read checks ContractGroupEdit, not ContractGroupView, and binds a byte
        /// id, so only 0 to 255 fit.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractGroupEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {

            try
            {
                SubContractGroupsDto result = _appService.GetById(id);
                return GetOk(result);

            }

            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractGroupEdit, (int)HRPrivileges.ContractGroupSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, SubContractGroupsDto value)
        {

            // Audit and MDT both take the same ActionDate, so the two timestamps agree within one
            // request. Both are set before the try, so an exception from CreateFactory escapes the
            // catch.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);
			value.MDT = ActionDate;
			try
            {
                // Set on the service before Save is called; reversing the two lines would leave
                // LogData unset for this request when Save runs.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                // Answers with the DTO object that went into Save, including the Audit and MDT
                // values set above.
                return GetOk(value);

            }

            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractGroupAdd, (int)HRPrivileges.ContractGroupSave)]
        [HttpPost]

        public async Task<IActionResult> Post([FromBody] SubContractGroupsDto value)
        {
            // Add path: the same MDT stamping as Put, but with FillOptions.Add, followed by Save
            // without an id.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);
			value.MDT = ActionDate;
			try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }

        }

        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractGroupDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                _appService.Remove(id);
                // The body is the HttpStatusCode.OK enum value, wrapped by GetOk.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// Paged search that returns SubContractGroupsGridDto rows for the posted QuickSearchDto
        /// criteria.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractGroupView)]
        [HttpPost]
        [Route("GetContractGroupSearch")]
        public async Task<IActionResult> GetContractGroupSearch(QuickSearchDto search)
        {

            try
            {
                PagingResult<SubContractGroupsGridDto> result = _appService.GetAllSearch(search);
                return GetOk(result);
            }

            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }
    }
}
