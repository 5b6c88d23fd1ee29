/*
 * Serves insurer types over HTTP through IInsurerTypesAppService, with ids typed as byte in Get,
 * Put and Delete. Each action calls the service inside try, wraps the result with GetOk, and turns
 * any exception into the awaited response from DALTATOException.GetException. Write actions first
 * stamp Audit on the incoming InsurerDto, then set LogData on the service from the current
 * request, and only then call Save or Remove. Both reads and search pass through to the service
 * without setting LogData.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Mvc;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using Models.HR;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System.Net;
using DALTATO.ExtensionMethods.Paging;
using DAL.HR;
using System.Collections.Generic;

namespace API.HR.Controllers
{
    public class InsurerTypesController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Shared by every action; LogData on it is reassigned on every write request.
        /// </summary>
        private readonly IInsurerTypesAppService _appService;

        public InsurerTypesController(IInsurerTypesAppService appService, 
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : 
            base(configuration, integrationManager)
        {
            _appService = appService;
        }


        /// <summary>
        /// Requires 4073, the same code as GetInsurerTypesSearch, and returns the unfiltered GetAll
        /// result.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.InsurerTypeView)]
        [HttpGet]
        public async Task<IActionResult> GetInsurer()
        {
            try
            {
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }
       


        /// <summary>
        /// Has no permission attribute, unlike the other actions, and returns GetList instead of
        /// GetAll.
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
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.InsurerTypeEdit)]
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
                return await DALTATOException.GetException(ex, "");
            }
        }


        /// <summary>
        /// Lists 4075, also used by Get by id, and 4077, which Post shares.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.InsurerTypeEdit, (int)HRPrivileges.InsurerTypeSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, InsurerDto value)
        {
            // Built before the try with FillOptions.Modify; Post uses FillOptions.Add. A
            // failure here does not reach GetException.
            value.Audit = SharedKernel.Global.Dto.CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);

            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.InsurerTypeAdd, (int)HRPrivileges.InsurerTypeSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] InsurerDto value)
        {
            value.Audit = SharedKernel.Global.Dto.CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);

            try
            {
                // Set before Save so that the service records this request's IP address, user,
                // menu code, Windows user name and auditing flag.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.InsurerTypeDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.InsurerTypeView)]
        [HttpPost]
        [Route("GetInsurerTypesSearch")]
        public async Task<IActionResult> GetInsurerTypesSearch([FromBody] QuickSearchDto search)
        {

            try
            {
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


    }
}
