/*
 * Serves tax sheets over HTTP, and also exposes tax sheet templates that callers can fetch before
 * building a sheet. Each action forwards to ITaxSheetAppService and wraps the result with GetOk.
 * Create and update first stamp the DTO's Audit from the base controller's ActionBy and
 * ActionDate. They then load the service's LogData with the request's IP address, user, menu code
 * and Windows user name, and only then call Save. Delete sets LogData before Remove. Every action
 * routes exceptions through DALTATOException.GetException, whose result becomes the response.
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
    public class TaxSheetController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The single service instance holds LogData between its assignment and the Save or Remove
        /// call that reads it.
        /// </summary>
        private readonly ITaxSheetAppService _appService;
        
        public TaxSheetController(ITaxSheetAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager) {
            _appService = appService;
        }

		[HttpGet]
        public async Task<IActionResult> GetTaxSheet()
        {
            try
            {
                // GetTaxSheet returns everything GetAll yields, with no filtering in the
                // controller.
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

        [DALTATOPermissionAction((int)HRPrivileges.TaxSheetEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                // The response is whatever GetById returns for the id. Any exception, including
                // one for an unknown id, ends in the catch.
                var data = _appService.GetById(id);
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [DALTATOPermissionAction((int)HRPrivileges.TaxSheetEdit, (int)HRPrivileges.TaxSheetSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, TaxSheetDto value)
        {
            // This runs before the try block, so CreateFactory failures are not converted by
            // GetException. The Modify option sets this apart from the Add stamp in Post.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                // LogData is passed through a property rather than as an argument to Save, so it
                // must be assigned first on every write.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The response is the submitted DTO with its Audit filled in, not a reloaded tax
                // sheet.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.TaxSheetAdd, (int)HRPrivileges.TaxSheetSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] TaxSheetDto value)
        {
            // The Add stamp uses the same ActionBy and ActionDate as Put. Only the FillOptions
            // value differs.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.TaxSheetDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The deleted record is not returned. The body is the HttpStatusCode.OK enum
                // value.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [DALTATOPermissionAction((int)HRPrivileges.TaxSheetView)]
        [HttpPost]
        [Route("GetTaxSheetSearch")]
        public async Task<IActionResult> GetTaxSheetSearch(QuickSearchDto search)
        {
            try
            {
                // QuickSearchDto is handed over unchanged, and all matching is done by
                // GetAllSearch.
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
        [Route("GetNextSerialTaxSheet")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // The next serial is read and returned, and the controller keeps no copy of it.
                var nextSerial = _appService.GetNextSerial();
                return GetOk(nextSerial);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }
        
        [HttpGet]
        [Route("GetTaxSheetTemplate")]
        public async Task<IActionResult> GetTaxSheetTemplate()
        {
            try
            {
                // This takes no input and carries no permission attribute. It returns the template
                // set exactly as the service produces it.
                var data = _appService.GetTaxSheetTemplate();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex);
                return result;
            }
        }

        [HttpGet]
        [Route("GetTaxSheetTemplateByTemplate")]
        public async Task<IActionResult> GetTaxSheetTemplateByTemplate(int taxSheetTemplateCode)
        {
            try
            {
                // taxSheetTemplateCode is not part of the route template, so ASP.NET Core binds it
                // from the query string. It goes to the service unchanged.
                var data = _appService.GetTaxSheetTemplateByTemplate(taxSheetTemplateCode);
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
