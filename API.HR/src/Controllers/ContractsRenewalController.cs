/*
 * Exposes HTTP endpoints for contract renewal records, and every endpoint hands its work to the
 * injected IContractsRenewalAppService. The write endpoints (Put, Post, SaveDocumentationDone,
 * Delete) first assign the service's LogData from request values held by the base controller, then
 * call the service. Put and Post also stamp an audit DTO onto the payload before that. Every
 * action catches any exception and returns what the awaited DALTATOException.GetException
 * produces. That catch is the only await, so a successful call completes synchronously.
 */
using BLL.HR._IAppServices;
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
    /// <summary>
    /// ActionBy, ActionDate, IPAddress, MenuCode, WinUserName and IsAuditingDataEnabled come from
    /// this base class and supply the per-request user and audit values used below.
    /// </summary>
    public class ContractsRenewalController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Assigned once in the constructor. Its LogData property is the state the write actions
        /// share with it, and it is overwritten before every write call.
        /// </summary>
        private readonly IContractsRenewalAppService _appService;

        public ContractsRenewalController(
            IContractsRenewalAppService appService,
            Microsoft.Extensions.Configuration.IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            this._appService = appService;
        }

        /// <summary>
        /// Returns the service's whole GetAll result without paging, and carries no permission
        /// attribute.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> GetContractsRenewal()
        {
            try
            {
                var response = _appService.GetAll();
                return base.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        /// <summary>
        /// Reading a single record requires ContractsRenewalEdit, the same privilege Put lists
        /// first.
        /// </summary>
        [HttpGet("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.ContractsRenewalEdit)]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var response = _appService.GetById(id);
                return base.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpPut("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.ContractsRenewalEdit, (int)HRPrivileges.ContractsRenewalSave)]
        public async Task<IActionResult> Put(int id, Models.HR.ContractsRenewalSaveDto value)
        {
            // Built with FillOptions.Modify from the current user and time, replacing any Audit
            // the client sent. It runs before the try, so an exception here, such as a null body,
            // does not pass through the catch below.
            value.Audit = CreateModifyDto.CreateFactory(
                this.ActionBy,
                this.ActionDate,
                SharedKernel.Global.FillOptions.Modify);

            try
            {
                // Must be set before Save. The read-only actions never set it.
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);
                _appService.Save(value, id);
                // Responds with the same DTO object that was passed to Save, carrying the audit
                // stamp, rather than a value returned by Save.
                return base.GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex, "");
                return result;
            }
        }

        [HttpPost]
        [DALTATOPermissionAction((int)HRPrivileges.ContractsRenewalAdd, (int)HRPrivileges.ContractsRenewalSave)]
        public async Task<IActionResult> Post([FromBody] Models.HR.ContractsRenewalSaveDto value)
        {
            // Same stamping as Put, but with FillOptions.Add, and also outside the try.
            value.Audit = CreateModifyDto.CreateFactory(
                this.ActionBy,
                this.ActionDate,
                SharedKernel.Global.FillOptions.Add);

            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);
                // Called without the id argument that Put passes from the route.
                _appService.Save(value);
                return base.GetOk(value);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        /// <summary>
        /// Acts on many renewals in one call by their codes. The user and time reach the service as
        /// plain arguments rather than through an Audit DTO, and an empty list is passed on
        /// unchanged.
        /// </summary>
        [HttpPost]
        [Route("SaveDocumentationDone")]
        [DALTATOPermissionAction((int)HRPrivileges.SaveContractDocumentation)]
        public async Task<IActionResult> SaveDocumentationDone(List<int> contractsRenewalCodes)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);                
                _appService.SaveDocumentationDone(contractsRenewalCodes, this.ActionBy, this.ActionDate);
                // The payload is the HttpStatusCode.OK enum value itself, not data from the
                // service.
                return base.GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpDelete("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.ContractsRenewalDelete)]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                // LogData is set before Remove, in the same order the save actions use.
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);
                _appService.Remove(id);
                return base.GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex, "");
                return result;
            }
        }

        [HttpPost]
        [Route("GetContractsRenewalSearch")]
        [DALTATOPermissionAction((int)HRPrivileges.ContractsRenewalView)]
        public async Task<IActionResult> GetContractsRenewalSearch(Models.HR.ContractsRenewalSearchDto search)
        {
            try
            {
                // Overwrites whatever SrchUserId the client sent with the caller's ActionBy before
                // the search runs.
                search.SrchUserId = this.ActionBy;
                // The service returns a PagingResult of grid DTOs, which is passed to GetOk
                // unchanged.
                PagingResult<Models.HR.ContractsRenewalGridDto> response = _appService.GetAllSearch(search);
                return base.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        /// <summary>
        /// employeeCode has no route placeholder, so as a simple type it binds from the query
        /// string. Like the unfiltered list, this endpoint carries no permission attribute.
        /// </summary>
        [HttpGet]
        [Route("GetContractsRenewalByEmployeeCode")]
        public async Task<IActionResult> GetContractsRenewalByEmployeeCode(int employeeCode)
        {
            try
            {
                var response = _appService.GetContractsRenewalByEmployeeCode(employeeCode);
                return base.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }
    }
}
