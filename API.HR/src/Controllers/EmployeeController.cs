/*
 * Serves employee endpoints backed by IEmployeeAppService: CRUD, paged search, the next file
 * number, salary details, and tax and social-insurance calculators. Put, Post and Delete assign
 * the service's LogData from base-controller request values before calling Save or Remove, and Put
 * and Post stamp an audit DTO on the payload first. Permissions are written as raw numeric codes
 * in DALTATOPermissionAction. Any exception is caught and turned into a response by awaiting
 * DALTATOException.GetException, the only await, so success paths finish synchronously.
 */
using BLL.HR._IAppServices;
using BLL.HR._IAppServices.Personal;
using DAL.HR.Model;
using Microsoft.AspNetCore.Mvc;
using Models.HR.BasicData.Payroll;
using Models.HR.Personal;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Integration;
using System.Net;

namespace API.HR.Controllers
{
    /// <summary>
    /// Inherits the request context (ActionBy, ActionDate, CountryCode, IPAddress, MenuCode,
    /// WinUserName, IsAuditingDataEnabled) and GetOk from DALTATOControllerBaseController.
    /// </summary>
    public class EmployeeController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Injected service. Its LogData is overwritten before each write, so it is the state these
        /// actions share with it.
        /// </summary>
        private readonly IEmployeeAppService _appService;

        public EmployeeController(
            IEmployeeAppService appService,
            Microsoft.Extensions.Configuration.IConfiguration configuration, IIntegrationManagerForCore integrationManager) : base(configuration, integrationManager)
        {
            this._appService = appService;
        }

        /// <summary>
        /// Code 4301 also guards GetEmployeeSearch and GetNextFileNumber.
        /// </summary>
        [HttpGet]
        [DALTATOPermissionAction(new int[] { 4301 })]
        public async Task<IActionResult> GetEmployee()
        {
            try
            {
                // Calls the parameterless GetAll. The search endpoint below uses the GetAll
                // overload that takes a search model.
                var response = this._appService.GetAll();
                return this.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        /// <summary>
        /// Carries no permission attribute, and returns GetList rather than GetAll.
        /// </summary>
        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            try
            {
                var response = this._appService.GetList();
                return this.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }



        /// <summary>
        /// Code 4303 is also the first code listed on Put.
        /// </summary>
        [HttpGet("{id}")]
        [DALTATOPermissionAction(new int[] { 4303 })]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var response = this._appService.GetById(id);
                return this.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }


        [HttpPut("{id}")]
        [DALTATOPermissionAction(new int[] { 4303, 4305 })]
        public async Task<IActionResult> Put(int id, EmployeeSaveDto value)
        {
            // Stamped with FillOptions.Modify before the try. A failure here, including a null
            // body, skips the catch below.
            value.Audit = CreateModifyDto.CreateFactory(
                this.ActionBy,
                this.ActionDate,
                SharedKernel.Global.FillOptions.Modify);

            try
            {
                // Set before Save. No read action assigns it.
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);
                // Passes the route id and the base controller's CountryCode. Post fills the same
                // parameters with fixed values instead.
                _appService.Save(value, id, this.CountryCode);
                // Responds with the DTO that was passed in, audit included, not a result from
                // Save.
                return this.GetOk(value);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex, "");
                return result;
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(new int[] { 4302, 4305 })]
        public async Task<IActionResult> Post([FromBody] Models.HR.Personal.EmployeeSaveDto value)
        {
            // Same stamping as Put, but with FillOptions.Add, and also outside the try.
            value.Audit = CreateModifyDto.CreateFactory(
                this.ActionBy,
                this.ActionDate,
                SharedKernel.Global.FillOptions.Add);

            try
            {
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);
                // The named arguments id: 0 and countryCode: "" take the place of the route id and
                // CountryCode that Put supplies.
                _appService.Save(value, id: 0, countryCode: "");
                return this.GetOk(value);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpDelete("{id}")]
        [DALTATOPermissionAction(new int[] { 4304 })]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                // LogData is set before Remove, matching the order in Put and Post.
                _appService.LogData = DAL.HR.LogData.CreateLogData(base.IPAddress, base.ActionBy, base.MenuCode, base.WinUserName, base.IsAuditingDataEnabled);
                _appService.Remove(id);
                // The payload is the HttpStatusCode.OK enum value, not data from Remove.
                return this.GetOk(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                var result = await DALTATOException.GetException(ex, "");
                return result;
            }
        }

        [HttpPost]
        [Route("GetEmployeeSearch")]
        [DALTATOPermissionAction(new int[] { 4301 })]
        public async Task<IActionResult> GetEmployeeSearch(SearchEmployeeModel search)
        {
            try
            {
                // The search model is passed as received, with no user value added, and a
                // PagingResult of EmployeeGridDto comes back.
                PagingResult<EmployeeGridDto> response = this._appService.GetAll(search);
                return this.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpGet]
        [Route("GetNextFileNumber")]
        [DALTATOPermissionAction(new int[] { 4301 })]
        public async Task<IActionResult> GetNextFileNumber()
        {
            try
            {
                // Shares code 4301 with the list and search endpoints rather than using an add
                // code.
                var response = this._appService.GetNextFileNumber();
                return this.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpGet]
        [Route("GetSalaryDetails")]
        public async Task<IActionResult> GetSalaryDetails()
        {
            try
            {
                // Takes no parameters and carries no permission attribute.
                List<SalaryDetailGridDto> list = this._appService.GetSalaryDetails();
                return this.GetOk(list);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpGet]
        [Route("CalcMonthlyTax")]
        public async Task<IActionResult> CalcMonthlyTax(double amount)
        {
            try
            {
                // amount binds from the query string as a double and is passed straight through,
                // with no range check here.
                var monthlyTax = this._appService.CalcMonthlyTax(amount);
                return this.GetOk(monthlyTax);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpGet]
        [Route("CalcMonthlyInsurance")]
        public async Task<IActionResult> CalcMonthlyInsurance(byte insuranceCode, double insurableAmount)
        {
            try
            {
                // insuranceCode is a byte, so a query value outside 0–255 cannot bind to it.
                var response = this._appService.CalcMonthlyInsurance(insuranceCode, insurableAmount);
                return this.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpGet]
        [Route("GetEmployeesBySectionAndFilter")]
        public async Task<IActionResult> GetEmployeesBySectionAndFilter(byte locationCode, string sectionCode, string filter = "")
        {
            try
            {
                // The caller's ActionBy is passed as the user argument alongside location and
                // section. filter takes its parameter default when the query omits it.
                IList<EmployeeListDto> list = this._appService.GetEmployeesBySectionAndFilter(locationCode, sectionCode, this.ActionBy, filter);
                return this.GetOk(list);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }

        [HttpPost]
        [Route("CalculateSocialInsurance")]
        public async Task<IActionResult> CalculateSocialInsurance(EmployeeSocialInsuranceCalcDto model)
        {
            try
            {
                // This endpoint always passes null as the second argument to
                // CalculateSocialInsurance.
                var response = this._appService.CalculateSocialInsurance(model, null);
                return this.GetOk(response);
            }
            catch (Exception ex)
            {
                var response = await DALTATOException.GetException(ex, "");
                return response;
            }
        }
        
    }
}
