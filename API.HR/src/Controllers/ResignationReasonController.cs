/*
 * Serves resignation-reason lookup records over HTTP. Each action forwards to the injected
 * IResignationReasonAppService and wraps the result with the base controller's GetOk. Any
 * exception becomes whatever DALTATOException.GetException returns. Writes follow a fixed order:
 * stamp Audit on the DTO, set LogData on the service from the request values the base controller
 * supplies, then call Save or Remove. That order means the service already holds the caller's IP,
 * user, menu and auditing flag when it changes data. The service calls are synchronous; the only
 * awaited work is the exception translation in each catch.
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
using DAL.HR;

namespace API.HR.Controllers;

public class ResignationReasonController : DALTATOControllerBaseController
{
    /// <summary>
    /// Every write action assigns LogData on this instance just before Save or Remove; the read
    /// actions leave it untouched.
    /// </summary>
    private readonly IResignationReasonAppService _appService;

    public ResignationReasonController(IResignationReasonAppService appService,
        IConfiguration configuration,
        IIntegrationManagerForCore integrationManager)
        : base(configuration: configuration,
              integrationManager: integrationManager)
    {
        _appService = appService;
    }

    /// <summary>
    /// Permission code 4352 guards this full read and also GetResignationReasonSearch.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.ResignationReasonView)]
    [HttpGet]
    public async Task<IActionResult> GetResignationReason()
    {
        try
        {
            var result = _appService.GetAll();
            return GetOk(result);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    /// <summary>
    /// Carries no permission attribute, unlike GetResignationReason, and returns the service's
    /// GetList result as it is.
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

            return await DALTATOException.GetException(ex);
        }
    }
    /// <summary>
    /// The route id binds to a byte, so a value outside 0 to 255, such as 300, cannot bind.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.ResignationReasonEdit)]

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

            return await DALTATOException.GetException(ex);
        }
    }
    /// <summary>
    /// Shares code 4354 with Get by id and code 4356 with Post; the route id goes to Save
    /// separately from the body.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.ResignationReasonEdit, (int)HRPrivileges.ResignationReasonSave)]

    [HttpPut("{id}")]
    public async Task<IActionResult> Put(byte id,
        ResignationReasonSaveDto value)
    {
        // Built with Modify before the try and before Save, so the DTO sent back by GetOk
        // carries this caller and action date.
        value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
        try
        {
            _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy,
        MenuCode, WinUserName, IsAuditingDataEnabled);

            _appService.Save(value, id);
            return GetOk(value);
        }
        catch (Exception ex)
        {

            return await DALTATOException.GetException(ex);
        }
    }


    /// <summary>
    /// Lists code 4353 with the shared 4356; the one-argument Save is the add path, stamped Add
    /// instead of Modify.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.ResignationReasonAdd, (int)HRPrivileges.ResignationReasonSave)]

    [HttpPost]
    public async Task<IActionResult> Post([FromBody] ResignationReasonSaveDto value)
    {
        value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
        try
        {
            _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy,
        MenuCode, WinUserName, IsAuditingDataEnabled);

            _appService.Save(value);

            return GetOk(value);
        }
        catch (Exception ex)
        {

            return await DALTATOException.GetException(ex);

        }
    }

    [DALTATOPermissionAction((int)HRPrivileges.ResignationReasonDelete)]

    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(byte id)
    {
        try
        {
            _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy,
        MenuCode, WinUserName, IsAuditingDataEnabled);
            _appService.Remove(id);
            // The response body is the HttpStatusCode.OK value rather than the removed record.
            return GetOk(System.Net.HttpStatusCode.OK);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
    [DALTATOPermissionAction((int)HRPrivileges.ResignationReasonView)]

    [HttpPost]
    [Route("GetResignationReasonSearch")]
    public async Task<IActionResult> GetResignationReasonSearch(QuickSearchDto search)
    {
        try
        {
            var result = _appService.GetAllSearch(search);
            return GetOk(result);
        }
        catch (Exception ex)
        {

            return await DALTATOException.GetException(ex);
        }
    }

    [HttpGet]
    [Route("GetNextSerialResignationReason")]
    public async Task<IActionResult> GetNextSerialResignationReason()
    {
        try
        {
            // Hands back the service's GetNextSerial value unchanged; like GetList, this action
            // has no permission attribute.
            var result = _appService.GetNextSerial();
            return GetOk(result);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

}
