/*
 * Serves currency reference records over HTTP by handing each request to the injected
 * ICurrencyAppService and wrapping its result with GetOk. Any exception thrown inside a try block
 * is turned into the response by DALTATOException.GetException. Write actions take two steps
 * before they call Save or Remove. First they stamp the DTO's Audit from the base controller's
 * ActionBy and ActionDate. Then they set the service's LogData from the request context. The
 * single-record, write and search actions carry DALTATOPermissionAction codes, while the plain
 * list and next-serial actions carry none.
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
    public class CurrencyController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Write actions assign LogData on this same service object instead of passing it as an
        /// argument, so it must be set before each Save or Remove.
        /// </summary>
        private readonly ICurrencyAppService _appService;

        public CurrencyController(ICurrencyAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [HttpGet]
        public async Task<IActionResult> GetCurrency()
        {
            try
            {
                // The service call is synchronous; the method is async only so the catch block can
                // await the exception translation.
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

        /// <summary>
        /// The id is a byte, so only route values from 0 to 255 can bind to it.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.CurrencyEdit)]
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

        [DALTATOPermissionAction((int)HRPrivileges.CurrencyEdit, (int)HRPrivileges.CurrencySave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, CurrencyDto value)
        {
            // This runs before the try block, so an exception while building the stamp is not
            // routed through DALTATOException.GetException. Modify here, versus Add
            // in Post, selects how CreateModifyDto fills the stamp.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

            try
            {
                // LogData is set before Save so the service has the caller's IP, user, menu code,
                // Windows user and auditing flag when it writes.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id is passed separately from the body DTO, and the response echoes the
                // submitted DTO with its new Audit rather than a reloaded record.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.CurrencyAdd, (int)HRPrivileges.CurrencySave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] CurrencyDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);

            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Save without an id is the create path. The response is the posted DTO as
                // received plus Audit.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.CurrencyDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);

                // The body is the HttpStatusCode.OK value itself, sent only after Remove returns
                // without throwing.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.CurrencyView)]
        [HttpPost]
        [Route("GetCurrencySearch")]
        public async Task<IActionResult> GetCurrencySearch(QuickSearchDto search)
        {
            try
            {
                // The search DTO is passed through unchanged, and all filtering is left to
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
        [Route("GetNextSerialCurrency")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // The serial is computed by the service. This action has no
                // DALTATOPermissionAction attribute, unlike the single-record and write actions.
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
