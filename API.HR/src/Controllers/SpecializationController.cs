/*
 * Serves HTTP endpoints for specialization records, forwarding list, search, read, create, update
 * and delete requests to an injected application service keyed by int. Any exception is caught and
 * turned into a response through the awaited DALTATOException.GetException. Before Save or Remove,
 * write actions stamp the DTO's Audit where there is one and set the service's LogData from
 * request context supplied by the base controller. Most actions name the HR privileges they need
 * through DALTATOPermissionAction; the lookup list and next-serial endpoints name none.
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
using DAL.HR;

namespace API.HR.Controllers
{
    public class SpecializationController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Shared by all actions; because LogData lives on this service, each write sets it again
        /// right before using it.
        /// </summary>
        private readonly BLL.HR._IAppServices.ISpecializationAppService _appService;
        public SpecializationController(BLL.HR._IAppServices.ISpecializationAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [DALTATOPermissionAction((int)HRPrivileges.SpecializationsView)]
        [HttpGet]
        public async Task<IActionResult> GetSpecialization()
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

        /// <summary>
        /// No permission attribute here, unlike the View-gated GetSpecialization.
        /// </summary>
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
        /// A single record is fetched under the Edit privilege, so a user holding only View can
        /// list and search but not open one.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.SpecializationsEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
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
        /// Lists Edit and Save; whether both or either is required is up to the attribute.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.SpecializationsEdit, (int)HRPrivileges.SpecializationsSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, Models.HR.SpecializationDto value)
        {
            // The Audit stamp sits before the try, so an exception from it is not converted by
            // GetException.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

            try
            {
                // Save has no parameter for log context, so it has to be set on the service first;
                // skipping this leaves whatever the previous assignment held.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Echoes the incoming DTO, now carrying Audit, rather than data read back after
                // the save.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.SpecializationsAdd, (int)HRPrivileges.SpecializationsSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] Models.HR.SpecializationDto value)
        {
            // Stamped with FillOptions.Add instead of Modify, and Save gets no id because none is
            // in the route.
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

        [DALTATOPermissionAction((int)HRPrivileges.SpecializationsDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);

                // Answers with the HttpStatusCode.OK enum value as the body once Remove returns
                // without throwing.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Gated by View like the full list; the QuickSearchDto goes to GetAllSearch unchanged.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.SpecializationsView)]
        [HttpPost]
        [Route("GetSpecializationSearch")]
        public async Task<IActionResult> GetSpecializationSearch(QuickSearchDto search)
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
        /// The route is GetNextSerialSpecialization even though the method is named GetNextSerial,
        /// and no privilege attribute is attached.
        /// </summary>
        [HttpGet]
        [Route("GetNextSerialSpecialization")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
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
