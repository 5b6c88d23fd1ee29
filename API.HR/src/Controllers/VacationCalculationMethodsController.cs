/*
 * Exposes vacation calculation methods over HTTP, forwarding reads, searches, saves, deletes and
 * next-serial lookups to IVacationCalculationMethodsAppService. Most actions carry
 * DALTATOPermissionAction with their privileges, but the GetList and next-serial routes carry
 * none. Each write first stamps Audit from the base controller's ActionBy and ActionDate, then
 * sets LogData on the service before Save or Remove. Every failure is converted by
 * DALTATOException.GetException.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BLL.HR._IAppServices;
using DAL.HR;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.HR;
using DALTATO.Integration;
using System;


namespace API.HR.Controllers;

public class VacationCalculationMethodsController : DALTATOControllerBaseController
{
    private readonly IVacationCalculationMethodsAppService _appService;

    public VacationCalculationMethodsController(IVacationCalculationMethodsAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
        : base(configuration, integrationManager)
    {
        _appService = appService;
    }

    [DALTATOPermissionAction((int)HRPrivileges.VacationCalculationMethodsView)]
    [HttpGet]
    public async Task<IActionResult> GetVacationCalculationMethods()
    {
        try
        {
            var vacationCalculationMethodss = _appService.GetAll();
            return GetOk(vacationCalculationMethodss);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    /// <summary>
    /// Carries no permission attribute, unlike the root GET, which tags the View privilege.
    /// </summary>
    [HttpGet("GetList")]
    public async Task<IActionResult> GetList()
    {
        try
        {
            var vacationCalculationMethodss = _appService.GetList();
            return GetOk(vacationCalculationMethodss);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    /// <summary>
    /// Unlike the other actions here, two privileges are listed: View and Edit.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.VacationCalculationMethodsView, (int)HRPrivileges.VacationCalculationMethodsEdit)]
    [HttpGet("{id}")]
    public async Task<IActionResult> Get(byte id)
    {
        try
        {
            // The byte id limits lookups to 0 through 255.
            var vacationCalculationMethods = _appService.GetById(id);
            return GetOk(vacationCalculationMethods);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    /// <summary>
    /// Only the Edit privilege is listed; the ChangeDepartmentStatus and WorkQuitTypes updates also
    /// list a Save privilege.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.VacationCalculationMethodsEdit)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, VacationCalculationMethodsDto value)

        {
            // The server-side audit stamp overwrites whatever Audit the request body carried; it
            // runs before the try, so a null body throws outside the catch.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

            try
            {
                // LogData is set before Save so it carries the IP address, user, menu code,
                // Windows user name and auditing flag into the service call.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);

            }
        }
    

    /// <summary>
    /// Only the Add privilege is listed, with no Save privilege paired.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.VacationCalculationMethodsAdd)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody]VacationCalculationMethodsDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy,ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress,ActionBy, MenuCode,WinUserName, IsAuditingDataEnabled);
                // Insert path: no id is passed, whereas Put forwards the route id.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
    

    [DALTATOPermissionAction((int)HRPrivileges.VacationCalculationMethodsDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress,ActionBy, MenuCode,WinUserName, IsAuditingDataEnabled);
                // Removes by id only; the caller identity travels through LogData.
                _appService.Remove(id);
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
    

    [DALTATOPermissionAction((int)HRPrivileges.VacationCalculationMethodsView)]
    [HttpPost("GetVacationCalculationMethodsSearch")]
    public async Task<IActionResult> GetVacationCalculationMethodsSearch(QuickSearchDto search)
    {
        try
        {
            // The QuickSearchDto is handed over unchanged.
            var seach = _appService.GetAllSearch(search);
            return GetOk(seach);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
    /// <summary>
    /// Has no permission attribute; returns whatever GetNextSerial produces.
    /// </summary>
    [HttpGet("GetNextSerialVacationCalculationMethods")]
    public async Task<IActionResult> GetNextSerial()
    {
        try
        {
            var serial = _appService.GetNextSerial();
            return GetOk(serial);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
}
