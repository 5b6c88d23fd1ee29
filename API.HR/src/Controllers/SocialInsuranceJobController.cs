/*
 * Serves social-insurance job lookup records through ISocialInsuranceJobAppService, keyed by a
 * string id. Each action calls the service inside try, wraps the result with GetOk, and turns any
 * exception into the response from DALTATOException.GetException. Writes set LogData on the
 * service from the request context before Save or Remove. No action here carries a permission
 * attribute, and no Audit stamp is built on the DTO.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using BLL.HR._IAppServices.BasicData.HumanResource;
using Models.HR.BasicData.HumanResource;
using DALTATO.Integration;

namespace API.HR.Controllers;

public class SocialInsuranceJobController : DALTATOControllerBaseController
{
    /// <summary>
    /// LogData on this instance is replaced before every write and left as it is on reads.
    /// </summary>
    private readonly ISocialInsuranceJobAppService _appService;

    public SocialInsuranceJobController(ISocialInsuranceJobAppService appService,
        IConfiguration configuration,
        IIntegrationManagerForCore integrationManager)
        : base(configuration: configuration,
              integrationManager: integrationManager)
    {
        _appService = appService;
    }

    /// <summary>
    /// Returns the service's GetAll result; no permission attribute applies, as with every action
    /// in this controller.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> GetSocialInsuranceJob()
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
    /// The id is a string, so any route segment binds, non-numeric text included, and it is passed
    /// to the service unchanged.
    /// </summary>
    [HttpGet("{id}")]
    public async Task<IActionResult> Get(string id)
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
    public async Task<IActionResult> Put(string id, SocialInsuranceJobDto value)
    {
        try
        {
            // Only LogData is prepared before Save; the DTO gets no Audit value here, so the body
            // returned by GetOk is exactly what the client sent after Save has run.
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
    public async Task<IActionResult> Post([FromBody] SocialInsuranceJobDto value)
    {
        try
        {
            _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy,
                    MenuCode, WinUserName, IsAuditingDataEnabled);

            // Save without an id is the add path, matching Put's two-argument call.
            _appService.Save(value);
            return GetOk(value);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(string id)
    {
        try
        {
            _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy,
                    MenuCode, WinUserName, IsAuditingDataEnabled);

            _appService.Remove(id);
            // The response body is the HttpStatusCode.OK value, not the removed record.
            return GetOk(System.Net.HttpStatusCode.OK);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }

    [HttpPost]
    [Route("GetSocialInsuranceJobSearch")]
    public async Task<IActionResult> GetSocialInsuranceJobSearch(QuickSearchDto search)
    {
        try
        {
            // Search criteria arrive in the POST body as a QuickSearchDto and go to GetAllSearch
            // unchanged.
            var result = _appService.GetAllSearch(search);
            return GetOk(result);
        }
        catch (Exception ex)
        {
            return await DALTATOException.GetException(ex);
        }
    }
}
