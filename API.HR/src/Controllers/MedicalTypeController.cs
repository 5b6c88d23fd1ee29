/*
 * Exposes HTTP actions over IMedicalTypeAppService, and each action is a thin wrapper that calls
 * one service method and passes the result to the base controller's GetOk. Reads go straight to
 * the service. Writes follow a fixed order: they stamp the DTO's Audit from the base controller's
 * ActionBy and ActionDate, then set the service's LogData from request details, then call Save or
 * Remove. Any exception raised inside a try block is handed to DALTATOException.GetException, and the
 * action returns that result.
 */
using Microsoft.AspNetCore.Mvc;
using DALTATO.ApiCoreBase;
using BLL.HR._IAppServices;
using Microsoft.Extensions.Configuration;
using Models.HR;
using System.Threading.Tasks;
using DAL.HR;
using System.Net;
using DALTATO.Integration;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;

namespace API.HR.Controllers
{
    public class MedicalTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Every action calls this injected service, and the write actions also assign its LogData
        /// property before calling it.
        /// </summary>
        private readonly IMedicalTypeAppService _appService;

        /// <summary>
        /// The configuration and integrationManager arguments only go to the base controller; this
        /// class keeps just the service.
        /// </summary>
        public MedicalTypeController(IMedicalTypeAppService appService, IConfiguration configuration
            , IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)HRPrivileges.MedicalTypeView)]
        [HttpGet]
        public async Task<IActionResult> GetMedicalType()
        {
            try
            {
                // The service call is synchronous; the only awaited work in these actions is
                // building the error result in the catch.
                var res = _appService.GetAll();
                return GetOk(res);
            }
            catch (System.Exception ex)
            {
                // GetException turns the exception into an IActionResult, which is returned
                // instead of the exception being rethrown.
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

        [DALTATOPermissionAction((int)HRPrivileges.MedicalTypeEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                // The id is an int bound from the route segment and passed to GetById unchanged.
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
        /// This permission list repeats the single-record read code and adds a second code that
        /// Post also lists.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.MedicalTypeEdit, (int)HRPrivileges.MedicalTypeSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, MedicalTypeDto value)
        {
            // Modify is used here and Add is used in Post. The stamp is set before the
            // try, so it comes ahead of logging and saving.
            value.Audit = CreateModifyDto.CreateFactory(
                actionBy: ActionBy,
                actionDate: ActionDate,
                SharedKernel.Global.FillOptions.Modify);
            try
            {
                // LogData is assigned right before the write, so it holds this request's IP
                // address, user, menu code, Windows user name and the IsAuditingDataEnabled flag.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id is passed alongside the body, whereas Post calls the one-argument
                // Save.
                _appService.Save(value, id);
                // Responds with the same DTO object that went to Save, audit stamp included,
                // rather than a record read back from the service.
                return GetOk(value);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.MedicalTypeAdd, (int)HRPrivileges.MedicalTypeSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] MedicalTypeDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(
                actionBy: ActionBy,
                actionDate: ActionDate,
                SharedKernel.Global.FillOptions.Add);
            try
            {
                _appService.LogData = LogData.CreateLogData( IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (System.Exception ex)
            {
                var err = await DALTATOException.GetException(ex);
                return err;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.MedicalTypeDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The response payload is the HttpStatusCode.OK enum value itself, not the removed
                // record.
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
        /// Carries the same permission code as GetMedicalType, so whatever allows the full list
        /// also allows searching it.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.MedicalTypeView)]
        [HttpPost]
        [Route("GetMedicalTypeSearch")]
        public async Task<IActionResult> GetMedicalTypeSearch(QuickSearchDto search)
        {
            try
            {
                // The search criteria go unchanged to GetAllSearch, and its result is returned as
                // is.
                var typeList = _appService.GetAllSearch(search);
                return GetOk(typeList);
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
