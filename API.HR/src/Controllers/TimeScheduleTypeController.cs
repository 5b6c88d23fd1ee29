/*
 * Serves CRUD, list, search and next-serial endpoints for time schedule types by forwarding each
 * request to ITimeScheduleTypeAppService. Writes stamp the DTO's Audit from ActionBy and
 * ActionDate, set the service's LogData, then call Save or Remove; reads return the service result
 * through GetOk. No action here carries a DALTATOPermissionAction attribute, and every exception
 * is converted by DALTATOException.GetException.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BLL.HR._IAppServices;
using DAL.HR;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using DALTATO.ApiCoreBase;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.HR;
using DALTATO.Integration;
using System;


namespace API.HR.Controllers;

public class TimeScheduleTypeController : DALTATOControllerBaseController
{
    private readonly ITimeScheduleTypeAppService _appService;

    public TimeScheduleTypeController(ITimeScheduleTypeAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
        : base(configuration, integrationManager)
    {
        _appService = appService;
    }

    [HttpGet]
    public async Task<IActionResult> GetTimeScheduleType()
    {
        try
        {
            var timeScheduleTypes = _appService.GetAll();
            return GetOk(timeScheduleTypes);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }

    }
    [HttpGet("GetList")]
    public async Task<IActionResult> GetList()
    {
        try
        {
            var timeScheduleTypes = _appService.GetList();
            return GetOk(timeScheduleTypes);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }

    }

    /// <summary>
    /// Ids are bytes, so only values 0 to 255 can reach the service.
    /// </summary>
    [HttpGet("{id}")]
    public async Task<IActionResult> Get(byte id)
    {
        try
        {
            var timeScheduleType = _appService.GetById(id);
            return GetOk(timeScheduleType);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    [HttpPut("{id}")]
    public async Task<IActionResult> Put(byte id, TimeScheduleTypeDto value)
    {
        // Audit is assigned outside the try, so an exception from a null body escapes
        // DALTATOException handling.
        value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

        try
        {
            _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
            // Update passes the route id alongside the body; Post calls the single-argument Save.
            _appService.Save(value, id);
            return GetOk(value);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);

        }
    }

    [HttpPost]
    public async Task<IActionResult> Post([FromBody] TimeScheduleTypeDto value)
    {
        value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
        try
        {
            _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
            // No id argument here, unlike Put.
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
            _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
            // Only the id is passed, with no acting user or date as in the promotion Remove; the
            // caller context reaches the service only through the LogData set on the line above.
            _appService.Remove(id);
            return GetOk(System.Net.HttpStatusCode.OK);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    [HttpPost("GetTimeScheduleTypeSearch")]
    public async Task<IActionResult> GetTimeScheduleTypeSearch(QuickSearchDto search)
    {
        try
        {
            // The search DTO is passed unchanged; no user or type filter is added here, unlike the
            // promotion search.
            var seach = _appService.GetAllSearch(search);
            return GetOk(seach);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    [HttpGet("GetNextSerialTimeScheduleType")]
    public async Task<IActionResult> GetNextSerial()
    {
        try
        {
            // Returns the service's next serial as-is; the action sets no LogData.
            var serial = _appService.GetNextSerial();
            return GetOk(serial);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
}
