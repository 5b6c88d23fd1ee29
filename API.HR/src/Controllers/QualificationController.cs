/*
 * Serves the qualification reference list over HTTP, delegating each action to an injected
 * qualification application service and wrapping its result with GetOk. Record ids here are short,
 * where the other reference-list controllers use int. Write actions attach an audit to the DTO and
 * assign the service a fresh LogData from the request's caller details, then call Save or Remove.
 * Any failure is caught and turned into the response by the shared exception helper.
 */
using BLL.HR._IAppServices;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.HR;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Net;
using System.Threading.Tasks;
using DAL.HR;

namespace API.HR.Controllers
{
    /// <summary>
    /// Permissions are declared per action, except on GetList and GetNextSerial, which have no
    /// permission attribute.
    /// </summary>
    public class QualificationController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The write actions assign this service's LogData immediately before Save or Remove, so
        /// the service reads the current caller's details from that property.
        /// </summary>
        private readonly IQualificationAppService _appService;

        public QualificationController
        (
            IQualificationAppService appService,
            IConfiguration configuration, IIntegrationManagerForCore integrationManager
        ) : base
        (
            configuration, integrationManager
        )
        {
            _appService = appService;
        }
        /// <summary>
        /// Returns GetAll's result unchanged. The service runs synchronously inside this async
        /// method.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.QualificationView)]
        [HttpGet]
        public async Task<IActionResult> GetQualification()
        {
            try
            {
                var res = _appService.GetAll();
                return GetOk(res);
            }
            catch (Exception ex)
            {
                // Every exception, of any type, is passed to GetException, whose awaited result
                // becomes the response.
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
        /// The route id binds to a short, so GetById receives a short rather than an int.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.QualificationEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(short id)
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

        /// <summary>
        /// The short route id and the body DTO go separately to the two-argument Save. Codes 4161
        /// and 4163 are required here. Code 4161 is also on Get.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.QualificationEdit, (int)HRPrivileges.QualificationSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(short id, QualificationDto value)
        {
            // Built outside the try, so an exception during audit creation is not caught by this
            // action.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                // LogData must be in place before Save runs so the change is recorded with this
                // request's address, user, menu and Windows user name.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                // Responds with the same DTO instance given to Save, audit attached, rather than
                // re-reading the qualification.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// Post lists codes 4160 and 4163.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.QualificationAdd, (int)HRPrivileges.QualificationSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] QualificationDto value)
        {
            // FillOptions.Add makes this a creation audit, as opposed to Modify on Put.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The id-less Save overload is used for new qualifications.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Delete takes a short id as well, and sets LogData before Remove just like the save
        /// paths.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.QualificationDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(short id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Returns the HttpStatusCode.OK value as the payload instead of the removed
                // qualification.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// Sends the posted QuickSearchDto unchanged to GetAllSearch, under the same code as
        /// GetQualification.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.QualificationView)]
        [HttpPost]
        [Route("GetQualificationSearch")]
        public async Task<IActionResult> GetQualificationSearch(QuickSearchDto search)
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

        /// <summary>
        /// The route here is plain GetNextSerial, without the entity-name suffix the other
        /// controllers add. The value comes back from the service untouched.
        /// </summary>
        [HttpGet]
        [Route("GetNextSerial")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                var res = _appService.GetNextSerial();
                return GetOk(res);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }
}
