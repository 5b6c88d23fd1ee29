/*
 * Serves HTTP endpoints for central vacation type records: full list, lookup list, get by byte
 * key, search, next serial, create, update and delete, each forwarded to an injected application
 * service. Each action catches any exception and returns the awaited result of
 * DALTATOException.GetException instead. Create and update stamp the DTO's Audit and set the
 * service's LogData before Save; delete sets LogData before Remove. No action in this class
 * carries a DALTATOPermissionAction attribute.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Net;
using System.Threading.Tasks;

namespace API.HR.Controllers
{
    public class CentralVacationTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Assigned once by the constructor; every action reads it, and write actions replace its
        /// LogData per request.
        /// </summary>
        private readonly BLL.HR._IAppServices.ICentralVacationTypeAppService _appService;
        public CentralVacationTypeController(BLL.HR._IAppServices.ICentralVacationTypeAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [HttpGet]
        public async Task<IActionResult> GetCentralVacationType()
        {
            try
            {
                var res = _appService.GetAll();
                return GetOk(res);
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
                var res = _appService.GetList();
                return GetOk(res);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// id is a byte, so only 0 to 255 can bind; a larger route value such as 300 cannot.
        /// </summary>
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            try
            {
                var res = _appService.GetById(id);
                return GetOk(res);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, Models.HR.CentralVacationTypeDto value)
        {
            // FillOptions.Modify marks this stamp as an update; it runs outside the try, so a
            // failure here bypasses GetException.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

            try
            {
                // Must precede Save, because Save takes no log argument and can only see what is
                // set on the service.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The response is the DTO as posted with its Audit filled in, not a reloaded
                // record.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] Models.HR.CentralVacationTypeDto value)
        {
            // FillOptions.Add marks a creation; Save is then called with no id.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);

                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);

                // GetOk receives the HttpStatusCode.OK enum value as its payload.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpPost]
        [Route("GetCentralVacationTypeSearch")]
        public async Task<IActionResult> GetCentralVacationTypeSearch(QuickSearchDto search)
        {
            try
            {
                var res = _appService.GetAllSearch(search);
                return GetOk(res);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpGet]
        [Route("GetNextSerial")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // Returns the serial the service computes; this action saves nothing.
                var serial = _appService.GetNextSerial();
                return GetOk(serial);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
    }
}
