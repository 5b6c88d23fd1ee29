/*
 * Serves city records over HTTP by passing each request to an injected ICitiesAppService and
 * wrapping the result with the base controller's GetOk. Every action makes a synchronous service
 * call inside a try block. If anything throws, the catch awaits DALTATOException.GetException and
 * returns that result instead. Write actions first stamp audit data on the incoming DTO. They then
 * give the service a LogData built from request context, and only after that call Save or Remove.
 */
using System.Net;
using BLL.HR._IAppServices;
using Microsoft.AspNetCore.Mvc;
using DALTATO.ApiCoreBase;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;
using SharedKernel.Global.Exceptions;
using Models.HR;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Filters;
using Models.HR.BasicData;
using DAL.HR;

namespace API.HR.Controllers
{
    /// <summary>
    /// GetOk and the request-context values used below (ActionBy, ActionDate, IPAddress, MenuCode,
    /// WinUserName, IsAuditingDataEnabled) come from DALTATOControllerBaseController, whose
    /// constructor receives the configuration and integration manager.
    /// </summary>
    public class CitiesController : DALTATOControllerBaseController
    {

        /// <summary>
        /// One service instance serves every action of this controller; each write action
        /// overwrites its LogData property just before the write call.
        /// </summary>
        private readonly ICitiesAppService _appService;

        public CitiesController(ICitiesAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.CitiesView)]
        [HttpGet]
        public async Task<IActionResult> GetCities()
        {
            // The service call is synchronous. The only await is in the catch, where GetException
            // turns any exception into the returned IActionResult, with an empty string as its
            // second argument.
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
        /// Carries no DALTATOPermissionAction attribute, while GetCities above requires CitiesView.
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
        /// Reading a single record is gated by CitiesEdit rather than CitiesView, and the id is a
        /// byte, so only route values 0 to 255 fit.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.CitiesEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            try
            {
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// Put binds id as int, while Get and Delete bind it as byte; the id goes to Save together
        /// with the DTO.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.CitiesEdit, (int)HRPrivileges.CitiesSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, CitiesDto value)
        {
            // Audit is filled with FillOptions.Modify before the try block, so an exception raised
            // here is not handled by the catch below.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);
            try
            {
                // LogData is set on the service instance rather than passed to Save, so this
                // assignment has to come before the Save call. It carries the caller's IP address,
                // user, menu code, Windows user name and auditing flag.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                // Responds with the same DTO object that was handed to Save, including the audit
                // data set above, rather than a record read back from the service.
                return GetOk(value);

            }
            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.CitiesAdd, (int)HRPrivileges.CitiesSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] CitiesDto value)
        {
            // Same sequence as Put, but with FillOptions.Add, and Save is called without an id.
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

        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.CitiesDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The response body is the HttpStatusCode.OK enum value itself, wrapped by GetOk.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }

        /// <summary>
        /// Search is a POST that binds QuickSearchDto criteria; the service answers with a
        /// PagingResult of CitiesGridDto rows.
        /// </summary>
        [SharedKernel.Global.Filters.DALTATOPermissionAction((int)HRPrivileges.CitiesView)]
        [HttpPost]
        [Route("GetCitiesSearch")]
        public async Task<IActionResult> GetCitiesSearch(QuickSearchDto search)
        {
            try
            {
                PagingResult<CitiesGridDto> result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }
        /// <summary>
        /// Returns the cities service's GroupBusDirectionListDto items unchanged; no permission
        /// attribute is applied.
        /// </summary>
        [HttpGet]
        [Route("GetListGroupBusDirection")]
        public async Task<IActionResult> GroupBusDirectionList()
        {
            try
            {
                IList<GroupBusDirectionListDto> data = _appService.GetGroupBusDirectionAll();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var error = await DALTATOException.GetException(ex, "");
                return error;
            }
        }
        /// <summary>
        /// The next serial is typed as a string here, whereas the contract controller's equivalent
        /// returns a byte.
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
    }
}
