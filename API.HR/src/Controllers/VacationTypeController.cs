/*
 * Serves vacation-type lookup records through IVacationTypeAppService, keyed by a byte id. Reads
 * call the service and wrap the result with GetOk. Writes stamp Audit on the DTO, set LogData on
 * the service from the request context, and then call Save or Remove, so the service has the
 * caller's details before data changes. Any exception inside a try is answered by
 * DALTATOException.GetException. Permission attributes cover the full read, get by id, add, edit,
 * delete and search, but not GetList or GetNextSerial.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using BLL.HR._IAppServices;
using Models.HR;
using DALTATO.Integration;
using DAL.HR;

namespace API.HR.Controllers;

public class VacationTypeController : DALTATOControllerBaseController
{
    /// <summary>
    /// LogData on this instance is overwritten before each Save or Remove and not touched by reads.
    /// </summary>
    private readonly IVacationTypeAppService _appService;

    public VacationTypeController(IVacationTypeAppService appService,
        IConfiguration configuration,
        IIntegrationManagerForCore integrationManager)
        : base(configuration: configuration,
              integrationManager: integrationManager)
    {
        _appService = appService;
    }

    /// <summary>
    /// Permission code 4195 guards both this full read and GetVacationTypeSearch.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.VacationTypeView)]

    [HttpGet]
    public async Task<IActionResult> GetVacationType()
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
    /// No permission attribute here; the service's GetList result is returned as is.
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
    /// The id binds to a byte, so route values outside 0 to 255 cannot bind.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.VacationTypeEdit)]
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
    /// Shares code 4197 with Get by id and code 4199 with Post.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.VacationTypeEdit, (int)HRPrivileges.VacationTypeSave)]
    [HttpPut("{id}")]
    public async Task<IActionResult> Put(byte id,
        VacationTypeDto value)
    {
        // Stamped with Modify before the try and before Save, so the DTO echoed by GetOk
        // carries this caller and action date.
        value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
        try
        {
            // Assigned before Save so the service writes with this request's IP, user, menu,
            // Windows user name and auditing flag.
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

    [DALTATOPermissionAction((int)HRPrivileges.VacationTypeAdd, (int)HRPrivileges.VacationTypeSave)]
    [HttpPost]
    public async Task<IActionResult> Post([FromBody] VacationTypeDto value)
    {
        // Audit uses Add, and Save without an id is the add path.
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

    [DALTATOPermissionAction((int)HRPrivileges.VacationTypeDelete)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(byte id)
    {
        try
        {
            _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy,
        MenuCode, WinUserName, IsAuditingDataEnabled);

            _appService.Remove(id);
            // The body is the HttpStatusCode.OK value, not the removed record.
            return GetOk(System.Net.HttpStatusCode.OK);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    [DALTATOPermissionAction((int)HRPrivileges.VacationTypeView)]
    [HttpPost]
    [Route("GetVacationTypeSearch")]
    public async Task<IActionResult> GetVacationTypeSearch(QuickSearchDto search)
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
    [Route("GetNextSerial")]
    public async Task<IActionResult> GetNextSerial()
    {
        try
        {
            var result = _appService.GetNextSerial();
            return GetOk(result);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

}
