/*
 * Exposes the HTTP endpoints for document types and hands each request to the injected
 * IDocumentsTypesAppService, wrapping whatever it returns with the base controller's GetOk. Read
 * actions call the service directly. Post and Put first attach an audit block to the DTO and then
 * set LogData on the service before calling Save. Delete sets LogData before calling Remove. Every
 * action catches any exception and returns the ObjectResult built by
 * DALTATOException.GetException, which is the only awaited call in the file.
 */
using DAL.HR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using BLL.HR._IAppServices;
using Microsoft.Extensions.Configuration;
using Models.HR;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Filters;
using SharedKernel.Global.Exceptions;
using Microsoft.AspNetCore.Authorization;
using System.Net;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;
using DALTATO.ApiCoreBase;

namespace API.HR.Controllers
{
    public class DocumentsTypesController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Every action uses this one service instance. The write actions assign its LogData
        /// property just before the call that follows, so that property is state shared between the
        /// two statements.
        /// </summary>
        private readonly IDocumentsTypesAppService _appService;

        public DocumentsTypesController(IDocumentsTypesAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            this._appService = appService;
        }

        /// <summary>
        /// Permission codes are passed as int casts of HRPrivileges. The same View code also guards
        /// the quick search action further down.
        /// </summary>
        [DALTATOPermissionActionAttribute((int)HRPrivileges.DocumentsTypesView)]
        [HttpGet]
        public async Task<IActionResult> GetDocumentsTypes()
        {
            try
            {
                // GetAll runs synchronously. The method is async only so that the catch branch can
                // await the exception mapping.
                var result = this._appService.GetAll();
                return GetOk(result);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        /// <summary>
        /// No permission attribute is declared here, unlike the View-guarded GetAll above. The
        /// action is reached at the GetList sub-route.
        /// </summary>
        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            try
            {
                var result = this._appService.GetList();
                return GetOk(result);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        /// <summary>
        /// Reading a single record by id requires the Edit code rather than View. The id is a byte,
        /// so only 0 to 255 can be requested.
        /// </summary>
        [DALTATOPermissionActionAttribute((int)HRPrivileges.DocumentsTypesEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {

            try
            {
                var result = this._appService.GetById(id);
                return GetOk(result);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.DocumentsTypesEdit, (int)HRPrivileges.DocumentsTypesSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, DocumentsTypesDto value)
        {
            // The audit block is built with FillOptions.Modify from the caller's ActionBy and
            // ActionDate. This line runs before the try, so anything it throws, such as the
            // exception from a null value, is not turned into a response by the catch below.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                this._appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id is passed alongside the DTO, and nothing here compares it with any
                // id carried inside value. The response echoes the request DTO, audit block
                // included, rather than data read back from the service.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.DocumentsTypesAdd, (int)HRPrivileges.DocumentsTypesSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] DocumentsTypesDto value)
        {

            // This stamps the audit block the same way as Put, but with FillOptions.Add, and it
            // also sits outside the try.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
                this._appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // Save called without an id is the insert path, and the posted DTO is returned as
                // the body.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.DocumentsTypesDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {

            try
            {
                // LogData is set even though no DTO is involved, so the removal carries the same
                // caller details as the saves.
                this._appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
        
                _appService.Remove(id);
                // The body is the HttpStatusCode.OK value itself, not the removed record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        [DALTATOPermissionActionAttribute((int)HRPrivileges.DocumentsTypesView)]
        [HttpPost]
        [Route("GetDocumentsTypesSearch")]
        public async Task<IActionResult> GetDocumentsTypesSearch([FromBody] QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto is read from the request body and handed unchanged to
                // GetAllSearch.
                var result = this._appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }

        /// <summary>
        /// This route declares no permission attribute and returns the service's GetNextSerial
        /// result through GetOk.
        /// </summary>
        [HttpGet]
        [Route("GetDocumentsTypesNextSerial")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {

                var result = this._appService.GetNextSerial();
                return GetOk(result);
            }
            catch (System.Exception e)
            {
                ObjectResult result = await DALTATOException.GetException(e);
                return result;
            }
        }
    }
}
