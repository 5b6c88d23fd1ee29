/*
 * Provides HTTP endpoints for work quit types, passing each request to IWorkQuitTypesAppService
 * and returning the result through GetOk. Write actions stamp Audit from ActionBy and ActionDate,
 * assign the service's LogData, and then call Save or Remove, in that order. All exceptions go to
 * DALTATOException.GetException. Permission attributes pair Add or Edit with a Save privilege for
 * writes, while GetList and the next-serial route have none.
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

public class WorkQuitTypesController : DALTATOControllerBaseController
{
    private readonly IWorkQuitTypesAppService _appService;

    public WorkQuitTypesController(IWorkQuitTypesAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
        : base(configuration, integrationManager)
    {
        _appService = appService;
    }

    [DALTATOPermissionAction((int)HRPrivileges.WorkQuitTypesView)]
    [HttpGet]
    public async Task<IActionResult> GetWorkQuitTypes()
    {
        try
        {
            var workQuitTypes = _appService.GetAll();
            return GetOk(workQuitTypes);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    /// <summary>
    /// No permission attribute, unlike the root listing, which tags WorkQuitTypesView.
    /// </summary>
    [HttpGet("GetList")]
    public async Task<IActionResult> GetList()
    {
        try
        {
            var workQuitTypes = _appService.GetList();
            return GetOk(workQuitTypes);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    /// <summary>
    /// Reading a single record is tagged with the Edit privilege, not View.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.WorkQuitTypesEdit)]
    [HttpGet("{id}")]
    public async Task<IActionResult> Get(byte id)
    {
        try
        {
            // Byte id: only 0 to 255 can be looked up.
            var workQuitType = _appService.GetById(id);
            return GetOk(workQuitType);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    /// <summary>
    /// Lists Edit and Save, the same privilege pairing used by the ChangeDepartmentStatus update.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.WorkQuitTypesEdit, (int)HRPrivileges.WorkQuitTypesSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, WorkQuitTypesDto value)

        {
            // Audit is replaced on the server before the try, so a null body fails outside
            // DALTATOException handling.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id goes to Save with the body; Post omits it.
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);

            }
        }
    

    /// <summary>
    /// Add paired with Save, the insert counterpart of Put's Edit and Save.
    /// </summary>
    [DALTATOPermissionAction((int)HRPrivileges.WorkQuitTypesAdd, (int)HRPrivileges.WorkQuitTypesSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody]WorkQuitTypesDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy,ActionDate, FillOptions.Add);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress,ActionBy, MenuCode,WinUserName, IsAuditingDataEnabled);
                // The single-argument Save is the insert path.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
    

    [DALTATOPermissionAction((int)HRPrivileges.WorkQuitTypesDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress,ActionBy, MenuCode,WinUserName, IsAuditingDataEnabled);
                // Delete passes only the id; the caller context reaches the service through
                // LogData.
                _appService.Remove(id);
                // The response body is the HttpStatusCode.OK value rather than any record.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
    

    [DALTATOPermissionAction((int)HRPrivileges.WorkQuitTypesView)]
    [HttpPost("GetWorkQuitTypesSearch")]
    public async Task<IActionResult> GetWorkQuitTypesSearch(QuickSearchDto search)
    {
        try
        {
            // The search DTO goes to the service unchanged, with no extra filters added.
            var seach = _appService.GetAllSearch(search);
            return GetOk(seach);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
    /// <summary>
    /// This route puts NextSerial last, unlike the other controllers' GetNextSerial-prefixed
    /// routes, so clients must use this exact path.
    /// </summary>
    [HttpGet("GetWorkQuitTypesNextSerial")]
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
