/*
 * Serves payroll groups over HTTP by handing each request to the injected IPayrollGroupAppService
 * and wrapping what it returns with GetOk from the base controller. Create and update follow a
 * fixed order: stamp the DTO's Audit from the base controller's ActionBy and ActionDate, fill the
 * service's LogData from the request context, then call Save. Delete skips the Audit step. Every
 * action catches any exception and returns whatever DALTATOException.GetException builds from it.
 * The service calls run synchronously, and the only awaited call in each action is inside its
 * catch block.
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
    public class PayrollGroupController : DALTATOControllerBaseController
    {
        /// <summary>
        /// One service instance is used by every action. Each write action overwrites its LogData
        /// property just before the Save or Remove call that uses it.
        /// </summary>
        private readonly IPayrollGroupAppService _appService;
        
        public PayrollGroupController(IPayrollGroupAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager) {
            _appService = appService;
        }

		[HttpGet]
        public async Task<IActionResult> GetPayrollGroup()
        {
            try
            {
                // The service result goes out unchanged. GetAll and GetList are separate service
                // calls, so any difference between the two responses comes from the service.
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

        [DALTATOPermissionAction((int)HRPrivileges.PayrollGroupEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var data = _appService.GetById(id);
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [DALTATOPermissionAction((int)HRPrivileges.PayrollGroupEdit, (int)HRPrivileges.PayrollGroupSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, PayrollGroupDto value)
        {
            // This runs before the try block, so an exception from CreateFactory does not go
            // through GetException. FillOptions.Modify marks the stamp as an edit. Post uses
            // FillOptions.Add.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                // The service receives the caller's IP address, user, menu code, Windows user name
                // and auditing switch through a property, not a parameter. So this assignment has
                // to come before Save.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id is passed alongside the body. The response echoes the submitted DTO
                // with its new Audit, not a record read back after saving.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.PayrollGroupAdd, (int)HRPrivileges.PayrollGroupSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] PayrollGroupDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Save without an id is the create path. The response is the same DTO that was
                // posted, carrying its Add audit stamp.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.PayrollGroupDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The body of the response is the HttpStatusCode.OK enum value itself, not the
                // removed record.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [DALTATOPermissionAction((int)HRPrivileges.PayrollGroupView)]
        [HttpPost]
        [Route("GetPayrollGroupSearch")]
        public async Task<IActionResult> GetPayrollGroupSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is passed through untouched. All filtering and paging, if
                // any, happens in GetAllSearch.
                var data = _appService.GetAllSearch(search);
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [HttpGet]
        [Route("GetNextSerialPayrollGroup")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // This only reads the next serial from the service. The controller never passes it
                // into a later Save.
                var nextSerial = _appService.GetNextSerial();
                return GetOk(nextSerial);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
    }
}
