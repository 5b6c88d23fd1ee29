/*
 * Exposes bank account type records over HTTP under api/BankAccountType and hands every request to
 * the injected IBankAccountTypeAppService, wrapping its result with GetOk. The write endpoints
 * first stamp an audit DTO onto the body. They then assign LogData to the service before calling
 * Save or Remove, so the service has the caller's IP address, user and menu details for that
 * write. An exception raised inside an action's try block goes to DALTATOException.GetException,
 * and the task it returns supplies the response.
 */
using BLL.HR._IAppServices;
using DAL.HR;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.HR;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;
using System;
using System.Net;
using System.Threading.Tasks;
using CommonData = SharedKernel.Global.Exceptions;

namespace API.HR.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class BankAccountTypeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The service does every read and write. Put, Post and Delete assign its LogData property
        /// just before their write call, while the read actions leave it as it is.
        /// </summary>
        private readonly IBankAccountTypeAppService _appService;
        public BankAccountTypeController(IBankAccountTypeAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        #region Methods
        [HttpGet]
        public async Task<IActionResult> GetBankAccountType()
        {
            try
            {
                var data = _appService.GetAll();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonData.DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// The literal GetList segment outranks the {id} parameter in attribute routing, so GET
        /// api/BankAccountType/GetList reaches this action and not Get.
        /// </summary>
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
                return await CommonData.DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Reading one record is tagged with the Edit privilege value, while the search uses View.
        /// GetBankAccountType, GetList and GetNextSerial carry no permission attribute.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.BankAccountTypeEdit)]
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
                return await CommonData.DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.BankAccountTypeSave, (int)HRPrivileges.BankAccountTypeEdit)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, BankAccountTypeDto value)
        {
            // The audit stamp is built before the try, so anything thrown by CreateFactory
            // bypasses GetException. FillOptions.Modify marks this as an edit, while Post relies
            // on the factory's default options.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id is passed to Save separately from the body, and the same DTO
                // instance given to Save is what the caller gets back.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await CommonData.DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.BankAccountTypeSave, (int)HRPrivileges.BankAccountTypeAdd)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] BankAccountTypeDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await CommonData.DALTATOException.GetException(ex);
            }
        }

        [DALTATOPermissionAction((int)HRPrivileges.BankAccountTypeDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The payload is the HttpStatusCode.OK enum value itself, not the removed record.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await CommonData.DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Advanced Search
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        [DALTATOPermissionAction((int)HRPrivileges.BankAccountTypeView)]
        [HttpPost]
        [Route("GetBankAccountTypeSearch")]
        public async Task<IActionResult> GetBankAccountTypeSearch(QuickSearchDto search)
        {
            try
            {
                PagingResult<Models.HR.BankAccountTypeGridDto> result;
                // The QuickSearchDto is read from the POST body, and the service's PagingResult of
                // grid rows is returned without further shaping.
                result = _appService.GetAllSearch(search);

                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await CommonData.DALTATOException.GetException(ex);
            }
        }
            
        /// <summary>
        /// Served at GET api/BankAccountType/GetNextSerialBankAccountType. The C# method name
        /// differs from the route string, and only the route string forms the URL.
        /// </summary>
        [HttpGet]
        [Route("GetNextSerialBankAccountType")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                var serial = _appService.GetNextSerial();
                return GetOk(serial);
            }
            catch (Exception ex)
            {
                return await CommonData.DALTATOException.GetException(ex);
            }
        }

        #endregion

    }
}
