/*
 * Provides HTTP endpoints for day rate records. It passes each request to IDayRateAppService and
 * returns the result through GetOk, or the output of DALTATOException.GetException when the call
 * throws. None of its actions declares a DALTATOPermissionAction attribute. Writes stamp audit
 * data, set LogData from request context and then call Save or Remove. Besides the usual reads, it
 * serves a next serial and a label list.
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
using SharedKernel.Global.Filters;

namespace API.HR.Controllers
{
    /// <summary>
    /// GetOk and the request-context values (ActionBy, ActionDate, IPAddress, MenuCode,
    /// WinUserName, IsAuditingDataEnabled) come from DALTATOControllerBaseController.
    /// </summary>
    public class DayRateController : DALTATOControllerBaseController
    {

        /// <summary>
        /// Used by every action; write actions overwrite its LogData property before each Save or
        /// Remove.
        /// </summary>
        private readonly IDayRateAppService _appService;

        public DayRateController(IDayRateAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }
                
        /// <summary>
        /// GetAll runs synchronously inside the try, so an exception from it or from GetOk reaches
        /// the catch.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> GetDayRate()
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
        /// The id is a byte, so only route values from 0 to 255 fit.
        /// </summary>
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {

            try
            {
                DayRateDto result = _appService.GetById(id);
                return GetOk(result);

            }

            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// Audit gets FillOptions.Modify before the try block, so an exception there is not turned
        /// into an error response by the catch.
        /// </summary>
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, DayRateDto value)
        {

            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);
            try
            {
                // Must be assigned before Save, because the request's IP address, user, menu code,
                // Windows user name and auditing flag reach the service only through this
                // property.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                // The response is the same DTO instance that was saved, carrying the audit stamp
                // from above.
                return GetOk(value);

            }

            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// Creation path: Audit gets FillOptions.Add, then LogData is set and Save is called
        /// without an id.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] DayRateDto value)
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

        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                _appService.Remove(id);
                // Sends the HttpStatusCode.OK enum value as the body.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// A POST search that turns QuickSearchDto criteria into a PagingResult of DayRateGridDto
        /// rows.
        /// </summary>
        [HttpPost]
        [Route("GetDayRateSearch")]
        public async Task<IActionResult> GetDayRateSearch(QuickSearchDto search)
        {

            try
            {
                PagingResult<DayRateGridDto> result = _appService.GetAllSearch(search);
                return GetOk(result);
            }

            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// The serial is typed as a string, as in the cities controller.
        /// </summary>
        [HttpGet]
        [Route("GetNextSerial")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                string result = _appService.GetNextSerial();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// Returns the DayRateListDto items from GetDayRateLabelList as an IList, unchanged.
        /// </summary>
        [HttpGet]
        [Route("GetDayRateLabelList")]
        public async Task<IActionResult> GetDayRateLabelList()
        {
            try
            {
                IList<DayRateListDto> result = _appService.GetDayRateLabelList();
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
