/*
 * Serves HTTP actions over IMilitaryAppService for listing, single lookup, create, update, delete,
 * search and next serial number. Record ids are bytes throughout. Every action calls a single
 * service method inside a try block and wraps the outcome with the base controller's GetOk. A
 * write runs in a set order: it stamps the DTO's Audit, sets the service's LogData from request
 * details, then calls Save or Remove. Failures never escape as exceptions, because each catch
 * returns whatever DALTATOException.GetException builds from the error.
 */
using Microsoft.AspNetCore.Mvc;
using BLL.HR._IAppServices;
using Microsoft.Extensions.Configuration;
using Models.HR;
using System.Threading.Tasks;
using DAL.HR;
using System.Net;
using System.Collections.Generic;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;

namespace API.HR.Controllers
{
    public class MilitaryController : DALTATOControllerBaseController
    {
        /// <summary>
        /// This single injected service backs all actions. The write actions set its LogData
        /// property just before each Save or Remove.
        /// </summary>
        private readonly IMilitaryAppService _appService;

        /// <summary>
        /// Only the service is stored here; configuration and the integration manager are handed to
        /// the base constructor.
        /// </summary>
        public MilitaryController(IMilitaryAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)HRPrivileges.MilitaryView)]
        [HttpGet]
        public async Task<IActionResult> GetMilitary()
        {
            try
            {
                // The synchronous GetAll result goes to GetOk directly. The method is async only
                // so that the catch can await the error builder.
                var res = _appService.GetAll();
                return GetOk(res);
            }
            catch (System.Exception ex)
            {
                // The awaited helper converts any caught exception into the IActionResult that is
                // returned.
                var err = await DALTATOException.GetException(ex);
                return err;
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
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.MilitaryEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            try
            {
                // Because id is a byte, only route values 0 to 255 fit this lookup.
                var res = _appService.GetById(id);
                return GetOk(res);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.MilitaryEdit, (int)HRPrivileges.MilitarySave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, MilitaryDto value)
        {
            // The audit stamp uses Modify for updates and Add in Post. It is created
            // outside the try, before LogData and Save.
            value.Audit = CreateModifyDto.CreateFactory(
                actionBy: ActionBy,
                actionDate: ActionDate,
                SharedKernel.Global.FillOptions.Modify);
            try
            {
                // LogData is filled from the current request's IP address, user, menu code and
                // Windows user name, plus the IsAuditingDataEnabled flag, ahead of the write that
                // follows.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The update passes the route id next to the DTO, unlike Post's single-argument
                // Save.
                _appService.Save(value, id);
                // The response echoes the DTO object given to Save, carrying the audit stamp set
                // above.
                return GetOk(value);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.MilitaryAdd, (int)HRPrivileges.MilitarySave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] MilitaryDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(
                actionBy: ActionBy,
                actionDate: ActionDate,
                SharedKernel.Global.FillOptions.Add);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.MilitaryDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Remove gets the byte id straight from the route.
                _appService.Remove(id);
                // On success the payload is the HttpStatusCode.OK enum value rather than any
                // record data.
                return GetOk(HttpStatusCode.OK);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        #region Additional

        /// <summary>
        /// Shares its permission code with GetMilitary, so the right to view the full list also
        /// allows searching it.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.MilitaryView)]
        [HttpPost]
        [Route("GetMilitarySearch")]
        public async Task<IActionResult> GetMilitarySearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is forwarded untouched, and the service's GetAllSearch
                // decides the filtering and paging.
                var militaryList = _appService.GetAllSearch(search);
                return GetOk(militaryList);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [HttpGet]
        [Route("GetMilitaryNextSerial")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // The service computes the next serial number, and it is returned without change.
                var serial = _appService.GetNextSerial();
                return GetOk(serial);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        #endregion
    }
}
