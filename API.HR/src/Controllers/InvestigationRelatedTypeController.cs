/*
 * Serves investigation-related types over HTTP through IInvestigationRelatedTypeAppService, using
 * int ids. The dto is written as Models.HR.InvestigationRelatedTypeDto because this file has no
 * using for Models.HR. Every action calls the service inside try, wraps the result with GetOk, and
 * turns exceptions into the awaited response from DALTATOException.GetException. Put and Post
 * stamp Audit, set LogData from the current request, then Save. Delete sets LogData, then Remove.
 */
using AutoMapper;
using BLL.HR._IAppServices;

using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Mvc;

using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;

using DALTATO.ApiCoreBase;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;

using System.Net;
using DAL.HR;

namespace API.HR.Controllers
{
    public class InvestigationRelatedTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Shared by every action; each write reassigns its LogData before calling into it.
        /// </summary>
        private readonly IInvestigationRelatedTypeAppService _appService;

        public InvestigationRelatedTypeController(IInvestigationRelatedTypeAppService appService, 
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : 
            base(configuration, integrationManager)
        {
            _appService = appService;
        }


        /// <summary>
        /// Returns the whole GetAll result and requires 4091, the same code as the search action.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.InvestigationRelatedTypeView)]
        [HttpGet]
        public async Task<IActionResult> GetInvestigationRelatedType()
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
        /// Has no permission attribute, unlike the other actions, and returns GetList, not GetAll.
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


        [DALTATOPermissionAction((int)HRPrivileges.InvestigationRelatedTypeEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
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
        /// Requires 4093, the same code as Get by id, plus 4095, which Post also lists.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.InvestigationRelatedTypeEdit, (int)HRPrivileges.InvestigationRelatedTypeSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, Models.HR.InvestigationRelatedTypeDto value)
        {
            // Put uses FillOptions.Modify and Post uses FillOptions.Add. This line is outside
            // the try, so an exception here bypasses GetException.
            value.Audit = SharedKernel.Global.Dto.CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);

            try
            {
                // Needed before Save so that the service has this request's IP address, user, menu
                // code, Windows user name and auditing switch.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                // Responds with the same dto that was saved, carrying the Audit stamp set above.
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.InvestigationRelatedTypeAdd, (int)HRPrivileges.InvestigationRelatedTypeSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] Models.HR.InvestigationRelatedTypeDto value)
        {
            value.Audit = SharedKernel.Global.Dto.CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);

            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.InvestigationRelatedTypeDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The body is the HttpStatusCode.OK value, not the removed record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.InvestigationRelatedTypeView)]
        [HttpPost]
        [Route("GetInvestigationRelatedTypeSearch")]
        public async Task<IActionResult> GetInvestigationRelatedTypeSearch(QuickSearchDto search)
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
