/*
 * Exposes HTTP endpoints for employee health ID card records, and every endpoint delegates to the
 * injected IEmployeeHealthIDCardAppService. Writes assign the service's LogData from request
 * details on the base controller and then call Save or Remove. Put and Post attach an audit DTO to
 * the payload beforehand. Privileges come from HRPrivileges. Each action catches any exception and
 * returns the awaited result of DALTATOException.GetException, so only failures take the
 * asynchronous path.
 */
using BLL.HR._IAppServices;
using DAL.HR.Entities;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using DALTATO.ApiCoreBase;
using Models.HR;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;
using System.Net;
using Models.HR.Personal;
using DAL.HR;

namespace API.HR.Controllers
{
    /// <summary>
    /// ActionBy, ActionDate, IPAddress, MenuCode, WinUserName, IsAuditingDataEnabled and GetOk are
    /// inherited from the base controller.
    /// </summary>
    public class EmployeeHealthIDCardController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Injected once. Its LogData is the state shared with the write actions and is replaced
        /// before each write.
        /// </summary>
        private readonly IEmployeeHealthIDCardAppService _appService;

        public EmployeeHealthIDCardController(
            IEmployeeHealthIDCardAppService appService,
            Microsoft.Extensions.Configuration.IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            this._appService = appService;
        }

        /// <summary>
        /// The View privilege also guards the paged search. This action returns the full unpaged
        /// GetAll result.
        /// </summary>
        [HttpGet]        
        [DALTATOPermissionAction((int)HRPrivileges.EmployeeHealthIDCardView)]
        public async Task<IActionResult> GetEmployeeHealthIDCard()
        {
            try
            {
                var response = _appService.GetAll();
                return base.GetOk(response);
            }            
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }       

        /// <summary>
        /// Fetching one card requires the Edit privilege, the first one Put also lists.
        /// </summary>
        [HttpGet("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.EmployeeHealthIDCardEdit)]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var response = _appService.GetById(id);
                return base.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpPut("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.EmployeeHealthIDCardEdit, (int)HRPrivileges.EmployeeHealthIDCardSave)]
        public async Task<IActionResult> Put(int id, Models.HR.EmployeeHealthIDCardSaveDto value)
        {
            // Uses FillOptions.Modify with the current user and time, overwriting any Audit from
            // the client. It sits before the try, so a null body or other failure here escapes the
            // catch.
            value.Audit = CreateModifyDto.CreateFactory(
                this.ActionBy,
                this.ActionDate,
                SharedKernel.Global.FillOptions.Modify);

            try
            {   
                // Set before Save. No read action sets it.
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);
                _appService.Save(value, id);
                // Returns the same DTO object handed to Save, audit stamp included.
                return base.GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex, "");
                return result;
            }
        }

        [HttpPost]
        [DALTATOPermissionAction((int)HRPrivileges.EmployeeHealthIDCardAdd, (int)HRPrivileges.EmployeeHealthIDCardSave)]

        public async Task<IActionResult> Post([FromBody] Models.HR.EmployeeHealthIDCardSaveDto value)
        {
            // Same stamping as Put, but with FillOptions.Add, and also outside the try.
            value.Audit = CreateModifyDto.CreateFactory(
                this.ActionBy,
                this.ActionDate,
                SharedKernel.Global.FillOptions.Add);

            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);
                // No id is passed here, unlike Put, which passes the route id.
                _appService.Save(value);
                return base.GetOk(value);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpDelete("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.EmployeeHealthIDCardDelete)]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                // LogData comes first, then Remove, in the same order as the save actions.
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);
                _appService.Remove(id);
                // The payload is the HttpStatusCode.OK enum value rather than service data.
                return base.GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex, "");
                return result;
            }
        }

        [HttpPost]
        [Route("GetEmployeeHealthIDCardSearch")]
        [DALTATOPermissionAction((int)HRPrivileges.EmployeeHealthIDCardView)]
        public async Task<IActionResult> GetEmployeeHealthIDCardSearch(Models.HR.EmployeeHealthIDCardSearchDto search)
        {
            try
            {
                // The search DTO is forwarded as bound, with no user value added, and the
                // PagingResult of EmployeeHealthIDCardGridDto is returned unchanged.
                PagingResult<EmployeeHealthIDCardGridDto> response = _appService.GetAllSearch(search);
                return base.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }        
    }
}
