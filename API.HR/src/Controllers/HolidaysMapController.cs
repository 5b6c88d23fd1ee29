/*
 * Serves holiday maps over HTTP by passing each request to IHolidaysMapsServices and wrapping the
 * result with GetOk. Record ids are long throughout. Search takes an HRSearchDto from the body
 * instead of a quick search. Each action catches any exception and returns the awaited response
 * from DALTATOException.GetException. Put and Post stamp Audit first, then set LogData on the
 * service, then Save. Delete sets LogData, then Remove.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Mvc;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using Models.HR;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System.Net;
using DALTATO.ExtensionMethods.Paging;
using DAL.HR;
using System.Collections.Generic;

namespace API.HR.Controllers
{
    public class HolidaysMapController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Shared by every action; its LogData is replaced on each write before the service is
        /// called.
        /// </summary>
        private readonly IHolidaysMapsServices _appService;

        public HolidaysMapController(IHolidaysMapsServices appService, 
            IConfiguration configuration, IIntegrationManagerForCore integrationManager) : 
            base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// Binds HRSearchDto from the request body and requires 4018, the same code as the
        /// unfiltered GetHolidaysMap list.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.HolidaysMapView)]
        [HttpPost]
        [Route("GetHolidaysMapSearch")]
        public async Task<IActionResult> GetHolidaysMapSearch([FromBody] HRSearchDto search)
        {

            try
            {
                var result = _appService.GetAllSearch(search);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.HolidaysMapView)]
        [HttpGet]
        public async Task<IActionResult> GetHolidaysMap()
        {
            try
            {
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        /// <summary>
        /// Has no permission attribute, unlike the other actions, and returns GetList rather than
        /// GetAll.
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
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.HolidaysMapEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(long id)
        {
            try
            {
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        /// <summary>
        /// Requires 4020, the code Get by id also uses, together with 4022, which Post also lists.
        /// </summary>
        [DALTATOPermissionAction((int)HRPrivileges.HolidaysMapEdit, (int)HRPrivileges.HolidaysMapSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(long id, HolidaysMapDto value)
        {
            // Runs outside the try, so a failure while building the audit stamp is not turned into
            // a GetException response.
            value.Audit = SharedKernel.Global.Dto.CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);

            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value, id);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.HolidaysMapAdd, (int)HRPrivileges.HolidaysMapSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] HolidaysMapDto value)
        {
            // Post passes FillOptions.Add where Put passes FillOptions.Modify; this is the
            // only difference in how the two stamp Audit.
            value.Audit = SharedKernel.Global.Dto.CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);

            try
            {
                // Must come before Save so that the service writes with this request's IP address,
                // user, menu code and auditing switch.
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }


        [DALTATOPermissionAction((int)HRPrivileges.HolidaysMapDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(long id)
        {
            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Returns the HttpStatusCode.OK value as the body rather than the removed holiday
                // map.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex, "");
            }
        }

    }
}
