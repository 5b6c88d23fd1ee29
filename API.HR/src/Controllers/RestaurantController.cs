/*
 * Serves staff-restaurant lookup records through IRestaurantAppService, keyed by an int id. Reads
 * call the service and wrap the result with GetOk. Writes first stamp Audit on the DTO, then set
 * LogData on the service from the request context, and only then call Save or Remove. That order
 * gives the service the caller's details before it changes data. Every exception thrown inside a
 * try is turned into the response that DALTATOException.GetException builds.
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

public class RestaurantController : DALTATOControllerBaseController
{
    /// <summary>
    /// LogData is assigned on this instance before each Save or Remove; reads never set it.
    /// </summary>
    private readonly IRestaurantAppService _appService;

    public RestaurantController(IRestaurantAppService appService,
        IConfiguration configuration,
        IIntegrationManagerForCore integrationManager)
        : base(configuration: configuration,
              integrationManager: integrationManager)
    {
        _appService = appService;
    }

    /// <summary>
    /// Permission code 4115 guards both this full read and GetRestaurantSearch.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.RestaurantView)]
    [HttpGet]
    public async Task<IActionResult> GetRestaurant()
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
    /// No permission attribute, unlike the full read above; the service's GetList result is
    /// returned directly.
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
    /// The id is an int here, so any 32-bit integer route value binds.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.RestaurantEdit)]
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
            return await DALTATOException.GetException(ex);
        }
    }

    /// <summary>
    /// Shares code 4117 with Get by id and code 4119 with Post.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.RestaurantEdit, (int)HRPrivileges.RestaurantSave)]
    [HttpPut("{id}")]
    public async Task<IActionResult> Put(int id, RestaurantDto value)
    {
        // Stamped with Modify before Save, so the DTO returned by GetOk carries this caller and
        // action date.
        value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
        try
        {
            // Set before Save so the service runs with this request's IP, user, menu, Windows user
            // name and auditing flag.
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

    [DALTATOPermissionAction((int)HRPrivileges.RestaurantAdd, (int)HRPrivileges.RestaurantSave)]
    [HttpPost]
    public async Task<IActionResult> Post([FromBody] RestaurantDto value)
    {
        // The one-argument Save is the add path, so Audit uses Add rather than Modify.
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
    [DALTATOPermissionAction((int)HRPrivileges.RestaurantDelete)]

    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(int id)
    {
        try
        {
            _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy,
                    MenuCode, WinUserName, IsAuditingDataEnabled);

            _appService.Remove(id);
            // Returns the HttpStatusCode.OK value as the body, not the deleted record.
            return GetOk(System.Net.HttpStatusCode.OK);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    [DALTATOPermissionAction((int)HRPrivileges.RestaurantView)]
    [HttpPost]
    [Route("GetRestaurantSearch")]
    public async Task<IActionResult> GetRestaurantSearch(QuickSearchDto search)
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
}
