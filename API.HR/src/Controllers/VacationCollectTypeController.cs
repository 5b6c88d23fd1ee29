/*
 * Serves vacation-collection-type lookup records through IVacationCollectTypeAppService, keyed by
 * a byte id. Reads call the service and wrap the result with GetOk. Writes stamp Audit on the DTO,
 * then set LogData on the service from the request context, and only then call Save or Remove. Any
 * exception inside a try becomes the response from DALTATOException.GetException. No action
 * carries a permission attribute, and GetNextSerial exposes the service's next serial for callers.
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

namespace API.HR.Controllers;

public class VacationCollectTypeController : DALTATOControllerBaseController
{
    /// <summary>
    /// Every write assigns LogData on this instance immediately before changing data; reads leave
    /// it untouched.
    /// </summary>
    private readonly IVacationCollectTypeAppService _appService;

    public VacationCollectTypeController(IVacationCollectTypeAppService appService,
        IConfiguration configuration,
        IIntegrationManagerForCore integrationManager)
        : base(configuration: configuration,
              integrationManager: integrationManager)
    {
        _appService = appService;
    }

    /// <summary>
    /// Returns the service's GetAll result with no permission attribute applied.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> GetVacationCollectType()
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
    /// A byte id only binds for route values 0 to 255; a value such as 256 cannot bind.
    /// </summary>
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

    [HttpPut("{id}")]
    public async Task<IActionResult> Put(byte id, VacationCollectTypeDto value)
    {
        // Set with Modify outside the try and before Save, so the returned DTO carries this
        // caller and action date.
        value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
        try
        {
            // Set before Save so the service holds this request's IP, user, menu, Windows user
            // name and auditing flag while it writes.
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

    [HttpPost]
    public async Task<IActionResult> Post([FromBody] VacationCollectTypeDto value)
    {
        // The add path stamps Add and calls the one-argument Save.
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

    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(byte id)
    {
        try
        {
            _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy,
                    MenuCode, WinUserName, IsAuditingDataEnabled);

            _appService.Remove(id);
            // Returns the HttpStatusCode.OK value as the body instead of the deleted record.
            return GetOk(System.Net.HttpStatusCode.OK);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    [HttpPost]
    [Route("GetVacationCollectTypeSearch")]
    public async Task<IActionResult> GetVacationCollectTypeSearch(QuickSearchDto search)
    {
        try
        {
            // The QuickSearchDto from the request body goes to GetAllSearch unchanged.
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
