/*
 * Exposes HTTP endpoints for change-of-department records by reusing the promotion application
 * service, with every list, search and save pinned to system type 1. Reads go straight to the
 * service. Writes follow a fixed order: stamp the DTO's Audit from the base controller's ActionBy
 * and ActionDate, assign the service's LogData, then call Save or Remove. Every action wraps its
 * work in try/catch and returns the awaited result of DALTATOException.GetException on failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Model;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Models;
using Models.HR.Personal;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;

namespace API.HR.Controllers;

public class ChangeDepartmentStatusController : DALTATOControllerBaseController
{
    /// <summary>
    /// Injected promotion service; its LogData property is overwritten before each Save or Remove,
    /// so it holds the context of the latest write action.
    /// </summary>
    private readonly IPromotionAppService _appService;

    public ChangeDepartmentStatusController(IPromotionAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
        : base(configuration, integrationManager)
    {
        _appService = appService;
    }

    [DALTATOPermissionAction((int)HRPrivileges.ChangeDepartmentStatusView)]
    [HttpGet]
    public async Task<IActionResult> GetChangeDepartmentStatus()

    {
        try
        {

            // Unfiltered listing: only SrchSystemType is set, so unlike the search endpoint no
            // SrchUserId is passed, and other criteria keep SearchPromotionModel's defaults.
            PagingResult<PromotionSelectDto> lst = _appService.SearchPromotions(new SearchPromotionModel { SrchSystemType = 1 });
            return GetOk(lst);
        }
        catch (Exception ex)
        {
            // The service calls are synchronous; this await on the exception conversion is the
            // only asynchronous step in the action.
            return await DALTATOException.GetException(ex);
        }

    }
    [DALTATOPermissionAction((int)HRPrivileges.ChangeDepartmentStatusView)]
    [HttpGet("{id}")]
    public async Task<IActionResult> Get(int id)
    {
        try
        {
            // Unlike the list and search actions, no system type is supplied here; only the id
            // reaches GetPromotion.
            var lst = _appService.GetPromotion(id);
            return GetOk(lst);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
    [DALTATOPermissionAction((int)HRPrivileges.ChangeDepartmentStatusEdit, (int)HRPrivileges.ChangeDepartmentStatusSave)]
    [HttpPut("{id}")]
    public async Task<IActionResult> Put(int id, PromotionSelectDto value)

    {
        // SystemType and Audit are set before the try block, so an exception here, such as from a
        // null body, is not routed through DALTATOException.
        value.SystemType = 1;
        // Audit is rebuilt on the server from the caller identity and time, replacing any Audit
        // the client sent.
        value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);

        try
        {
            // LogData must be assigned before Save so the write carries the caller's IP address,
            // user, menu code, Windows user name and the auditing switch.
            _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
            // The route id goes to Save alongside the body; Post passes 0 in this position
            // instead.
            _appService.Save(value, id);
            // Responds with the same DTO instance that was handed to Save.
            return GetOk(value);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);

        }

    }
    [DALTATOPermissionAction((int)HRPrivileges.ChangeDepartmentStatusAdd, (int)HRPrivileges.ChangeDepartmentStatusSave)]
    [HttpPost]
    public async Task<IActionResult> Post([FromBody] PromotionSelectDto value)
    {
        value.SystemType = 1;
        value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);

        try
        {
            _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
            _appService.Save(value, 0);
            return GetOk(value);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
    [DALTATOPermissionAction((int)HRPrivileges.ChangeDepartmentStatusDelete)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(int id)
    {
        try
        {
            _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
            // Remove receives the acting user and time directly, whereas Save gets them through
            // the DTO's Audit.
            _appService.Remove(id, ActionBy, ActionDate);
            // The payload is the HttpStatusCode.OK enum value, not the deleted record.
            return GetOk(System.Net.HttpStatusCode.OK);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
    [DALTATOPermissionAction((int)HRPrivileges.ChangeDepartmentStatusView)]
    [HttpPost("GetChangeDepartmentStatusSearch")]
    public async Task<IActionResult> GetChangeDepartmentStatusSearch(SearchPromotionModel search)
    {
        try
        {
            // Client-supplied SrchSystemType and SrchUserId are overwritten, so a caller cannot
            // choose another system type or user id for this search.
            search.SrchSystemType = 1;
            search.SrchUserId = ActionBy;
            var seach = _appService.SearchPromotions(search);
            return GetOk(seach);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
    [DALTATOPermissionAction((int)HRPrivileges.ChangeDepartmentStatusView)]
    [HttpGet("GetChangeDepartmentStatusForNew")]
    public async Task<IActionResult> GetChangeDepartmentStatusForNew(int employeeCode)
    {
        try
        {
            // This action only reads: no LogData is set and no Save is called.
            var dto = _appService.GetPromotionForNew(employeeCode);
            return GetOk(dto);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
    [DALTATOPermissionAction((int)HRPrivileges.ChangeDepartmentStatusView)]
    [HttpGet("GetChangeDepartmentStatus")]
    public async Task<IActionResult> GetChangeDepartmentStatus(int promotionCode)

    {
        try
        {

            var dto = _appService.GetPromotion(promotionCode);
            return GetOk(dto);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }

    }
    /// <summary>
    /// Carries no DALTATOPermissionAction attribute, unlike the other actions in this controller.
    /// </summary>
    [HttpGet("CheckExistingOpenPromotion")]
    public async Task<IActionResult> CheckExistingOpenPromotion(int employeeCode)
    {
        try
        {
            var hasOpenPromotion = _appService.CheckExistingOpenItem(employeeCode, 0);
            return GetOk(hasOpenPromotion);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
}
