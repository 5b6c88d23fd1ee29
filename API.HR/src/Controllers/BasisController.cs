/*
 * Exposes HTTP endpoints for Basis records over IBasisAppService. Reads forward straight to the
 * service. Put and Post stamp Audit, assign LogData and then call Save. Writes use BasisSaveDto
 * rather than a plain DTO. Ids bind as 32-bit ints. The search endpoint uses a BasisSearchDto
 * whose SrchUserId is forced to the acting user before the service sees it, and one extra route
 * lists employee profiles through the same service.
 */
using BLL.HR._IAppServices;
using DAL.HR;
using Microsoft.AspNetCore.Mvc;
using Models.HR;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using System.Net;
using SharedKernel.Global.Dto;
using Microsoft.Extensions.Configuration;
using DALTATO.Integration;
namespace API.HR.Controllers
{

    /// <summary>
    /// Basis Definitions
    /// </summary>
    public class BasisController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Holds the Basis logic. Put, Post and Delete write its LogData before calling it, so that
        /// property carries the context of the current request.
        /// </summary>
        private readonly IBasisAppService _appService;

        /// <summary>
        /// Passes configuration and the integration manager to the base controller, which supplies
        /// ActionBy, ActionDate and the other inherited request values used below.
        /// </summary>
        public BasisController(IBasisAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            _appService = appService;

        }

        [HttpGet]
        public async Task<IActionResult> GetBasis()
        {
            try
            {
                // Returns GetAll's result for the controller's base route. GetList further down is
                // a separate service call.
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Fetch Basis with given Id
        /// </summary>
        /// <param name="id">Id for Basis</param>
        /// <returns>Basis object of type BasisDto</returns>
        [HttpGet("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.BasisEdit)]
        public async Task<IActionResult> Get(Int32 id)
        {
            try
            {
                // The id binds as a 32-bit int, so any int value reaches GetById, and the service
                // determines the result for an unknown id.
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Save Basis, During modification
        /// </summary>
        /// <param name="id">Id for Basis</param>
        /// <param name="value">Basis object, fields to be update</param>
        /// <returns>Basis object of type BasisSaveDto</returns>
        [HttpPut("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.BasisEdit, (int)HRPrivileges.BasisSave)]
        public async Task<IActionResult> Put(Int32 id, BasisSaveDto value)
        {
            // Audit is built from the acting user and time with FillOptions.Modify, replacing any
            // Audit value the client sent.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Modify);
            try
            {
                // Assigned before Save so the update is logged with the caller's IP address, user,
                // menu code and Windows user name.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The route id and the BasisSaveDto reach Save as separate arguments, and this
                // action does not check that they agree.
                _appService.Save(value, id);
                // Echoes the submitted BasisSaveDto with its Audit stamp rather than re-reading
                // the saved Basis.
                return GetOk(value);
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
                // Returns the service's GetList result as it comes back.
                var result = _appService.GetList();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Save added new Basis
        /// </summary>
        /// <param name="value">Basis object to add</param>
        /// <returns>Basis object of type BasisSaveDto</returns>
        [HttpPost]
        [DALTATOPermissionAction((int)HRPrivileges.BasisAdd, (int)HRPrivileges.BasisSave)]
        public async Task<IActionResult> Post([FromBody] BasisSaveDto value)
        {
            // FillOptions.Add marks this stamp as a creation rather than a modification.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, SharedKernel.Global.FillOptions.Add);
            try
            {
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The one-argument Save is the add path, so no route id is involved.
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Delete Basis with given Id
        /// </summary>
        /// <param name="id">Id for Basis</param>
        /// <returns>returns HttpStatusCode.OK</returns>
        [HttpDelete("{id}")]
        [DALTATOPermissionAction((int)HRPrivileges.BasisDelete)]
        public async Task<IActionResult> Delete(Int32 id)
        {
            try
            {
                // LogData is assigned before Remove, as in Put, so the delete is logged with the
                // acting user and request details.
                _appService.LogData = LogData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Answers with the HttpStatusCode.OK value as payload, not with the deleted Basis.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// Fetch Basis with given Search 
        /// </summary>
        /// <param name="search">for filter object</param>
        /// <returns>Paged result of BasisGridDto</returns>           
        [HttpPost]
        [Route("GetBasisSearch")]
        [DALTATOPermissionAction((int)HRPrivileges.BasisView)]
        public async Task<IActionResult> GetBasisSearch(BasisSearchDto search)
        {
            // SrchUserId is overwritten with ActionBy before the search. A value posted by the
            // client is therefore never used, and the service always receives the id of the user
            // making the request.
            try
            {
                // Start To Handle Data Auth Point
                search.SrchUserId = ActionBy;
                //End To Handle Data Auth Point
                var result = _appService.GetAllSearch(search);
                // Returns the paged result of GetAllSearch without change.
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        [HttpGet]
        [Route("GetNextBandCode")]

        public async Task<IActionResult> GetNextBandCode()
        {
            try
            {
                // The GetNextBandCode route is served by the generic GetNextSerial on the Basis
                // service.
                var result = _appService.GetNextSerial();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }


        [HttpGet]
        [Route("GetListEmployeeProfile")]
        public async Task<IActionResult> GetListEmployeeProfile()
        {
            try
            {
                // Returns the employee-profile list that the Basis service provides, wrapped in
                // GetOk with no further shaping.
                var result = _appService.GetListEmployeeProfile();
                return GetOk(result);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }
}
