/*
 * Serves faculties over HTTP by forwarding each request to IFacultyAppService and returning its
 * result through GetOk. Faculty keys are short, and the same short flows from the route into
 * GetById, Save and Remove. Writes stamp the DTO's Audit, then set the service's LogData from the
 * request context, then call the service. Any exception ends in DALTATOException.GetException,
 * whose result is returned as the response.
 */
using BLL.HR._IAppServices;
using DAL.HR;
using Microsoft.AspNetCore.Mvc;
using SharedKernel.Global.Exceptions;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using Models.HR;
using System;
using System.Threading.Tasks;
using SharedKernel.Global;
using SharedKernel.Global.Dto;

namespace API.HR.Controllers
{
    public class FacultyController : DALTATOControllerBaseController
    {
        /// <summary>
        /// This service is shared by all actions. Each write action reassigns its LogData before
        /// the call that uses it.
        /// </summary>
        private readonly IFacultyAppService _appService;
        
        public FacultyController(IFacultyAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager) {
            _appService = appService;
        }
        
        [DALTATOPermissionAction((int)HRPrivileges.FacultyView)]
        [HttpGet]
        public async Task<IActionResult> GetFaculty()
        {
            try
            {
                // Unlike GetList, this full read carries permission 4139, the same code as
                // GetFacultySearch.
                var data = _appService.GetAll();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            try
            {
                var data = _appService.GetList();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.FacultyEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(short id)
        {
            try
            {
                // The short id from the route goes straight to GetById. The service's result or
                // exception decides the response.
                var data = _appService.GetById(id);
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [DALTATOPermissionAction((int)HRPrivileges.FacultyEdit, (int)HRPrivileges.FacultySave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(short id, FacultyDto value)
        {
            // The Modify stamp is built before the try block, so an exception here is not passed to
            // GetException.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                // LogData reaches the service through a property, not a parameter. Setting it
                // after Save would leave Save with whatever the previous request assigned.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The response echoes the submitted DTO with its new audit stamp rather than the
                // stored faculty.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.FacultyAdd, (int)HRPrivileges.FacultySave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] FacultyDto value)
        {
            // FillOptions.Add marks this stamp as a creation, where Put uses FillOptions.Modify.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Save without an id is the create path, matching Save(value, id) in Put for
                // updates.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.FacultyDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(short id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The body is the HttpStatusCode.OK enum value, not the removed faculty.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [DALTATOPermissionAction((int)HRPrivileges.FacultyView)]
        [HttpPost]
        [Route("GetFacultySearch")]
        public async Task<IActionResult> GetFacultySearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is passed on unchanged, and GetAllSearch does all the
                // matching.
                var data = _appService.GetAllSearch(search);
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
    }
}
