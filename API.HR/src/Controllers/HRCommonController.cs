/*
 * Serves the HR module's lookup lists over HTTP GET under api/HRCommon, with one route per list.
 * Every action has the same shape: it calls one IHRCommonAppService method without awaiting it,
 * passes the result to GetOk, and hands any exception from that call to
 * DALTATOException.GetException. The controller holds no state beyond the injected service, so the
 * actions are independent and can be added, removed or reordered without affecting each other.
 */
using BLL.HR._IAppServices;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Models.HR;
using Models.HR.Personal;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Threading.Tasks;
using CommonExceptions = SharedKernel.Global.Exceptions;

namespace API.HR.Controllers
{
    /// <summary>
    /// None of the actions in this controller carries a DALTATOPermissionAction attribute; any
    /// access check on these lists happens outside these methods.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class HRCommonController : DALTATOControllerBaseController
    {
        /// <summary>
        /// This is the only dependency the actions use. Configuration and the integration manager
        /// go straight to the base class constructor.
        /// </summary>
        private readonly IHRCommonAppService _appService;
        public HRCommonController(IHRCommonAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        /// <summary>
        /// The actions are declared async so the catch block can await GetException. The service
        /// call in the try block is not awaited, so its result is passed to GetOk exactly as
        /// returned.
        /// </summary>
        [HttpGet]
        [Route("GetMainGrade")]
        public async Task<IActionResult> GetMainGrade()
        {
            try
            {
                // No mapping or null check happens between the service and GetOk, so whatever the
                // service returns, including null, is what the client's response is built from.
                var data = _appService.GetMainGrade();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                // A failing service call is converted into a response by GetException. Nothing is
                // logged or retried in this controller.
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// Each Route string is appended to the controller prefix, so this list is served at GET
        /// api/HRCommon/GetEducationTypeList.
        /// </summary>
        [HttpGet]
        [Route("GetEducationTypeList")]
        public async Task<IActionResult> GetEducationTypeList()
        {
            try
            {
                var data = _appService.GetEducationTypeList();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetGender")]
        public async Task<IActionResult> GetGender()
        {
            try
            {
                var data = _appService.GetGender();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetRepeatVacationType")]
        public async Task<IActionResult> GetRepeatVacationType()
        {
            try
            {
                var data = _appService.GetRepeatVacationType();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetCalcVacationYearlyFrom")]
        public async Task<IActionResult> GetCalcVacationYearlyFrom()
        {
            try
            {
                var data = _appService.GetCalcVacationYearlyFrom();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetCalculateAccord")]
        public async Task<IActionResult> GetCalculateAccord()
        {
            try
            {
                var data = _appService.GetCalculateAccord();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetPostingBalance")]
        public async Task<IActionResult> GetPostingBalance()
        {
            try
            {
                var data = _appService.GetPostingBalance();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetCalculateWay")]
        public async Task<IActionResult> GetCalculateWay()
        {
            try
            {
                var data = _appService.GetCalculateWay();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetInsuranceLocal")]
        public async Task<IActionResult> GetInsuranceLocal()
        {
            try
            {
                var data = _appService.GetInsuranceLocal();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// The current closing period and the next one (below) come from separate service calls. A
        /// client that needs both makes two requests, and each is read on its own.
        /// </summary>
        [HttpGet]
        [Route("GetClosingMonthAndYear")]
        public async Task<IActionResult> GetClosingMonthAndYear()
        {
            try
            {
                var data = _appService.GetClosingMonthAndYear();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetNextClosingMonthAndYear")]
        public async Task<IActionResult> GetNextClosingMonthAndYear()
        {
            try
            {
                var data = _appService.GetNextClosingMonthAndYear();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetAbate")]
        public async Task<IActionResult> GetAbate()
        {
            try
            {
                var data = _appService.GetAbate();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetVoluntary")]
        public async Task<IActionResult> GetVoluntary()
        {
            try
            {
                var data = _appService.GetVoluntary();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetSalaryPaymentMethod")]
        public async Task<IActionResult> GetSalaryPaymentMethod()
        {
            try
            {
                var data = _appService.GetSalaryPaymentMethod();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// docCode and issueDate are simple types on a GET, so [ApiController] binds them from the
        /// query string. A value that can't be converted to int or DateTime becomes a model-state
        /// error, which is answered with a 400 before the action runs. Query-string values are
        /// converted with the invariant culture, not the server's culture.
        /// </summary>
        [HttpGet]
        [Route("GetExpirationDurationDocument")]
        public async Task<IActionResult> GetExpirationDurationDocument(int docCode, DateTime issueDate)
        {
            try
            {
                // Both values reach the service exactly as bound, with no range or consistency
                // check made here.
                var data = _appService.GetExpirationDurationDocument(docCode, issueDate);
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetDocumentationDone")]
        public async Task<IActionResult> GetDocumentationDone()
        {
            try
            {
                var data = _appService.GetDocumentationDone();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// The route template sits on HttpGet itself rather than on a separate Route attribute.
        /// Combined with the prefix, it serves
        /// api/HRCommon/GetAllPositionsBySectionCode/{sectionCode}.
        /// </summary>
        [HttpGet("GetAllPositionsBySectionCode/{sectionCode}")]
        public async Task<IActionResult> GetAllPositionsBySectionCode(string sectionCode)
        {
            try
            {
                // sectionCode stays a string taken from the path, so a value such as 007 reaches
                // the service as 007 and not as 7.
                var data = _appService.GetAllPositionsBySectionCode(sectionCode);
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetAccountList")]
        public async Task<IActionResult> GetAccountList()
        {
            try
            {
                var data = _appService.GetAccountList();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetCalculateTypeList")]
        public async Task<IActionResult> GetCalculateTypeList()
        {
            try
            {
                var data = _appService.GetCalculateTypeList();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetSpecialRegisterList")]
        public async Task<IActionResult> GetSpecialRegisterList()
        {
            try
            {
                var data = _appService.GetSpecialRegisterList();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetSystemPaymentList")]
        public async Task<IActionResult> GetSystemPaymentList()
        {
            try
            {
                var data = _appService.GetSystemPaymentList();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetTaxSheetBandList")]
        public async Task<IActionResult> GetTaxSheetBandList()
        {
            try
            {
                var data = _appService.GetTaxSheetBandList();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetTaxTotal2023List")]
        public async Task<IActionResult> GetTaxTotal2023List()
        {
            try
            {
                var data = _appService.GetTaxTotal2023List();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetEffect")]
        public async Task<IActionResult> GetEffect()
        {
            try
            {
                var data = _appService.GetEffect();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetInsurable")]
        public async Task<IActionResult> GetInsurable()
        {
            try
            {
                var data = _appService.GetInsurable();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// The path comes from the Route string, not the method name. Renaming the C# method leaves
        /// GET api/HRCommon/GetMainSalares unchanged, while editing the Route string changes the
        /// URL existing clients call.
        /// </summary>
        [HttpGet]
        [Route("GetMainSalares")]
        public async Task<IActionResult> GetMainSalares()
        {
            try
            {
                var data = _appService.GetMainSalares();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetBankFileType")]
        public async Task<IActionResult> GetBankFileType()
        {
            try
            {
                var data = _appService.GetBankFileType();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }
        [HttpGet]
        [Route("GetCostCenterList")]
        public async Task<IActionResult> GetCostCenterList()
        {
            try
            {
                // A new lookup is added by repeating this block with its own Route string and
                // service method. Keep the try/catch so that failures still reach GetException.
                var data = _appService.GetCostCenterList();
                return GetOk(data);
            }
            catch (Exception ex)
            {
                return await CommonExceptions.DALTATOException.GetException(ex);
            }
        }

    }
}
