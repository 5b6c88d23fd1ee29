/*
 * Serves contract records over HTTP by delegating each action to IContractAppService and returning
 * results through GetOk. Any exception from a service call is caught and converted by awaiting
 * DALTATOException.GetException. Save and delete actions stamp the DTO's Audit with the acting
 * user and time. They then attach a LogData of request context to the service, and only after that
 * invoke the write.
 */
using DAL.HR;
using Microsoft.AspNetCore.Mvc;

using DALTATO.ApiCoreBase;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;
using SharedKernel.Global.Dto;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global.Exceptions;
using System.Net;
using BLL.HR._IAppServices;
using Models.HR;
namespace API.HR.Controllers
{
	public class ContractController : DALTATOControllerBaseController
	{

		/// <summary>
		/// Shared by all actions of this controller; write actions replace its LogData each time
		/// before calling Save or Remove.
		/// </summary>
		private readonly IContractAppService _appService;

		public ContractController(IContractAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
		{
			_appService = appService;
		}

        /// <summary>
        /// Requires ContractView; the synchronous GetAll result goes straight to GetOk.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractView)]
		[HttpGet]
		public async Task<IActionResult> GetContract()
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
		/// No permission attribute is declared on this list route.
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
        /// Fetching one contract is gated by ContractEdit, and the byte id limits accepted values
        /// to 0 to 255.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractEdit)]
		[HttpGet("{id}")]
		public async Task<IActionResult> Get(byte id)
		{

			try
			{
				ContractDto result = _appService.GetById(id);
				return GetOk(result);

			}

			catch (Exception ex)
			{
				var error = await DALTATOException.GetException(ex, "");
				return error;
			}
		}

        /// <summary>
        /// Here id is a byte, matching Get and Delete. Audit is filled with FillOptions.Modify
        /// outside the try, so a failure there bypasses the catch.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractEdit, (int)HRPrivileges.ContractSave)]
        [HttpPut("{id}")]
		public async Task<IActionResult> Put(byte id, ContractDto value)
		{

			value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);
			try
			{
				// Must precede Save, because the service takes the request context through this
				// property rather than as an argument.
				_appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
				_appService.Save(value, id);
				// Echoes the DTO object passed to Save, with the audit stamp applied here.
				return GetOk(value);

			}

			catch (Exception ex)
			{
				var error = await DALTATOException.GetException(ex, "");
				return error;
			}
		}

        /// <summary>
        /// Mirrors Put, but with FillOptions.Add and a Save call that takes no id; it also answers
        /// with the posted DTO.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractAdd, (int)HRPrivileges.ContractSave)]
        [HttpPost]
		public async Task<IActionResult> Post([FromBody] ContractDto value)
		{
			value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);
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

        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractDelete)]
        [HttpDelete("{id}")]
		public async Task<IActionResult> Delete(byte id)
		{
			try
			{
				_appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

				_appService.Remove(id);
				// The response body is the HttpStatusCode.OK enum value.
				return GetOk(HttpStatusCode.OK);
			}
			catch (Exception ex)
			{
				var error = await DALTATOException.GetException(ex, "");
				return error;
			}
		}

        /// <summary>
        /// Paged search over ContractGridDto rows, using the QuickSearchDto from the request.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.ContractView)]
		[HttpPost]
		[Route("GetContractSearch")]
		public async Task<IActionResult> GetContractSearch(QuickSearchDto search)
		{

			try
			{
				PagingResult<ContractGridDto> result = _appService.GetAllSearch(search);
				return GetOk(result);
			}

			catch (Exception ex)
			{
				var error = await DALTATOException.GetException(ex, "");
				return error;
			}
		}
		/// <summary>
		/// Contract serials come back typed as byte here, unlike the string serials in the cities
		/// and day rate controllers.
		/// </summary>
		[HttpGet]
		[Route("GetNextSerial")]
		public async Task<IActionResult> GetNextSerial()
		{
			try
			{
				byte result = _appService.GetNextSerial();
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
