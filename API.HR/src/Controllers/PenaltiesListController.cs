/*
 * Maps HTTP actions onto IPenaltiesListService for the penalties reference list. Besides the usual
 * list, lookup, create, update, delete, search and next-serial actions, it has one action that
 * returns entries with descriptions. Every action performs a single synchronous service call
 * inside a try and returns its result through the base controller's GetOk. Writes stamp the DTO's
 * Audit, then set the service's LogData, then call Save or Remove, in that order. Any exception in
 * the try is converted by DALTATOException.GetException into the returned response.
 */
using Microsoft.AspNetCore.Mvc;
using DALTATO.ApiCoreBase;
using BLL.HR._IAppServices;
using Microsoft.Extensions.Configuration;
using Models.HR;
using System.Threading.Tasks;
using DAL.HR;
using System.Net;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.Integration;

namespace API.HR.Controllers
{
    public class PenaltiesListController : DALTATOControllerBaseController
    {
        /// <summary>
        /// This service instance backs every action. Writes set its LogData property just before
        /// Save or Remove.
        /// </summary>
        private readonly IPenaltiesListService _appService;

        /// <summary>
        /// The configuration and integrationManager are forwarded to the base controller, and only
        /// the service is stored here.
        /// </summary>
        public PenaltiesListController(IPenaltiesListService appService, IConfiguration configuration
            , IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)HRPrivileges.PenaltiesListView)]
        [HttpGet]
        public async Task<IActionResult> GetPenaltiesList()
        {
            try
            {
                // The service call is synchronous; await appears only in the catch, where the
                // error result is built.
                var res = _appService.GetAll();
                return GetOk(res);
            }
            catch (System.Exception ex)
            {
                // The exception is not rethrown; the IActionResult from GetException becomes the
                // response.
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

        [DALTATOPermissionAction((int)HRPrivileges.PenaltiesListEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            try
            {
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
        /// Lists the lookup permission code together with a second code that also appears on Post.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.PenaltiesListEdit, (int)HRPrivileges.PenaltiesListSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, PenaltiesListDto value)
        {
            // Modify marks this as an update stamp, against Add in Post. It is assigned
            // before the try and before LogData and Save.
            value.Audit = CreateModifyDto.CreateFactory(
                actionBy: ActionBy,
                actionDate: ActionDate,
                SharedKernel.Global.FillOptions.Modify);
            try
            {
                // LogData takes the current request's IP address, user, menu code, Windows user
                // name and auditing flag, so it must be assigned before the Save below.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The byte route id is passed next to the body, while Post uses the Save overload
                // without an id.
                _appService.Save(value, id);
                // The response carries back the same DTO object that went to Save, with its audit
                // stamp.
                return GetOk(value);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.PenaltiesListAdd, (int)HRPrivileges.PenaltiesListSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] PenaltiesListDto value)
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

        [DALTATOPermissionAction((int)HRPrivileges.PenaltiesListDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The success payload is the HttpStatusCode.OK enum value, not the removed entry.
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
        /// Uses the same permission code as GetPenaltiesList, so anyone allowed to list entries may
        /// also search them.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.PenaltiesListView)]
        [HttpPost]
        [Route("GetPenaltiesListSearch")]
        public async Task<IActionResult> GetPenaltiesListSearch(QuickSearchDto search)
        {
            try
            {
                // GetAllSearch receives the QuickSearchDto unchanged and supplies the whole
                // result.
                var penaltiesList = _appService.GetAllSearch(search);
                return GetOk(penaltiesList);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [HttpGet]
        [Route("GetPenaltiesListNextSerial")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // The serial number is computed by the service, and this action only wraps it in
                // GetOk.
                var serial = _appService.GetNextSerial();
                return GetOk(serial);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [HttpGet]
        [Route("GetPenaltiesListWithDescription")]
        public async Task<IActionResult> GetPenaltiesListWithDescription()
        {
            try
            {
                // The entries with descriptions come from a separate service method, distinct from
                // GetAll and GetList, and are returned without further shaping.
                var penaltiesList = _appService.GetPenaltiesListWithDescription();
                return GetOk(penaltiesList);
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
