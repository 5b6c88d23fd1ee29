// Stands in for the maker's framework: DALTATO.ApiCoreBase (base of the API controllers).
using DALTATO.Integration;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace DALTATO.ApiCoreBase
{
    /// <summary>Routes api/[controller] and reads the acting user and audit data from request headers named like the members (missing or unreadable = default).</summary>
    [ApiController]
    [Route("api/[controller]")]
    public abstract class DALTATOControllerBaseController : ControllerBase
    {
        protected DALTATOControllerBaseController(IConfiguration configuration, IIntegrationManagerForCore integrationManager) { }

        private string Header(string name) => HttpContext == null ? null : (string)HttpContext.Request.Headers[name];

        protected int ActionBy => int.TryParse(Header(nameof(ActionBy)), out var v) ? v : 0;
        protected int MenuCode => int.TryParse(Header(nameof(MenuCode)), out var v) ? v : 0;
        protected string WinUserName => Header(nameof(WinUserName));
        protected bool IsAuditingDataEnabled => bool.TryParse(Header(nameof(IsAuditingDataEnabled)), out var v) && v;
        protected string CountryCode => Header(nameof(CountryCode));
        protected string IPAddress => HttpContext?.Connection.RemoteIpAddress?.ToString();
        protected DateTime ActionDate => DateTime.Now;

        protected IActionResult GetOk(object data) => new OkObjectResult(data);
    }
}
