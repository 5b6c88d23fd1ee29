/*
 * Provides HTTP actions over INationalityAppService to list, fetch, create, update, delete and
 * search nationality records, and to get the next serial number. Ids are bytes. Every action wraps
 * one synchronous service call and returns it through the base controller's GetOk. Creates and
 * updates first set the DTO's Audit stamp from the base controller's ActionBy and ActionDate, and
 * all writes set the service's LogData before calling it. A catch in every action turns any
 * exception into the response built by DALTATOException.GetException.
 */
using Microsoft.AspNetCore.Mvc;
using DALTATO.ApiCoreBase;
using BLL.HR._IAppServices;
using Microsoft.Extensions.Configuration;
using Models.HR;
using System.Threading.Tasks;
using DAL.HR;
using System.Net;
using System.Collections.Generic;

using DALTATO.Integration;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;

namespace API.HR.Controllers
{
    public class NationalityController : DALTATOControllerBaseController
    {
        /// <summary>
        /// All actions share this service. Writes assign its LogData property immediately before
        /// calling Save or Remove on it.
        /// </summary>
        private readonly INationalityAppService _appService;

        /// <summary>
        /// The configuration and integration manager are passed to the base constructor, and the
        /// service alone is kept in this class.
        /// </summary>
        public NationalityController(INationalityAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)HRPrivileges.NationalityView)]
        [HttpGet]
        public async Task<IActionResult> GetNationality()
        {
            try
            {
                // GetAll runs synchronously. The only await in this action is on the error path.
                var res = _appService.GetAll();
                return GetOk(res);
            }
            catch (System.Exception ex)
            {
                // When anything in the try throws, this helper builds the IActionResult that is
                // returned in its place.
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

        [DALTATOPermissionAction((int)HRPrivileges.NationalityEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            try
            {
                // The byte id limits lookups to route values 0 to 255.
                var res = _appService.GetById(id);
                return GetOk(res);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        /// <summary>
        /// This permission list repeats the single-record read code and adds one more code, which
        /// Post's list shares.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.NationalityEdit, (int)HRPrivileges.NationalitySave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, NationalityDto value)
        {
            // Uses Modify here, against Add in Post. The stamp is set before the try,
            // so it is in place before logging and saving start.
            value.Audit = CreateModifyDto.CreateFactory(
                actionBy: ActionBy,
                actionDate: ActionDate,
                SharedKernel.Global.FillOptions.Modify);
            try
            {
                // LogData captures this request's IP address, acting user, menu code, Windows user
                // name and auditing flag so the following write call has them.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The two-argument Save receives the route id together with the body.
                _appService.Save(value, id);
                // Returns the very DTO passed to Save, including the audit stamp, rather than
                // reloading the record.
                return GetOk(value);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.NationalityAdd, (int)HRPrivileges.NationalitySave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] NationalityDto value)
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

        [DALTATOPermissionAction((int)HRPrivileges.NationalityDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The byte route id goes straight to Remove.
                _appService.Remove(id);
                // The success payload is the HttpStatusCode.OK enum value, not the deleted data.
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
        /// Guarded by the same code as GetNationality, so list access also grants search access.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.NationalityView)]
        [HttpPost]
        [Route("GetNationalitySearch")]
        public async Task<IActionResult> GetNationalitySearch(QuickSearchDto search)
        {
            try
            {
                // The search object is handed unchanged to GetAllSearch, and the service's result
                // is returned.
                var nationalityList = _appService.GetAllSearch(search);
                return GetOk(nationalityList);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [HttpGet]
        [Route("GetNationalityNextSerial")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // The next serial number comes entirely from the service and is passed to GetOk
                // unchanged.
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
