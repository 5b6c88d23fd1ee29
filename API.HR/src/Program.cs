/*
 * Starts the HR web API. Settings go into static ConnectionManager and AppConfiguration fields,
 * and connection strings are built from them before any service is registered. The services
 * registered are controllers, the EF context, a scoped unit of work, app services found by
 * reflection, AutoMapper, the integration manager, an HTTP client and SignalR. After the build,
 * the database is created if absent. Localization, controllers and the chat hub are then set up,
 * and Run blocks.
 */
using API.HR.Hubs;
using BLL.HR.Mapping;
using DAL.HR;
using DAL.HR.ApplicationContext;
using DALTATO.Integration;

var builder = WebApplication.CreateBuilder(args);
var settings = builder.Configuration;
// A relative setting resolves against the content root, an absolute one is kept as is, and a
// missing key makes GetFullPath throw.
string FullPath(string key) => Path.GetFullPath(settings[key], builder.Environment.ContentRootPath);

// Settings into the shared state the data layer reads; a server name is a folder on this machine.
ConnectionManager.dbServer = FullPath("dbServer");
ConnectionManager.dbClientServer = FullPath("dbClientServer");
ConnectionManager.dbName = settings["dbName"];
ConnectionManager.logDbName = settings["logDbName"];
ConnectionManager.BranchId = settings.GetValue<int>("BranchId");
ConnectionManager.SyncWithPayroll = settings.GetValue<bool>("SyncWithPayroll");
AppConfiguration.ErpPhysicalPath = FullPath("ErpPhysicalPath");
AppConfiguration.ErpPublishURL = settings["ErpPublishURL"];
AppConfiguration.SolutionPhysicalPath = FullPath("SolutionPhysicalPath");
// Both calls build from the static values assigned above, so they must stay after those
// assignments.
ConnectionManager.SetAppConnectionString();
ConnectionManager.SetPayrollConnectionString();

builder.Services.AddControllers();
builder.Services.AddDbContext<HRContext>();
builder.Services.AddScoped<IUnitOfWork, UnitOfWork>();
// Every app service under the interfaces it adds to its base class (ILogData is their shared base, not a service).
foreach (var service in typeof(CoreProfile).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
    foreach (var contract in service.GetInterfaces().Except(service.BaseType.GetInterfaces()).Where(i => i.Namespace.StartsWith("BLL.HR._IAppServices") && i.Name != "ILogData"))
        builder.Services.AddScoped(contract, service);
builder.Services.AddAutoMapper(cfg => { }, typeof(CoreProfile).Assembly);
builder.Services.AddSingleton<IIntegrationManagerForCore, IntegrationManagerForCore>();
builder.Services.AddHttpClient<WebNotifier>();
builder.Services.AddSignalR();

var app = builder.Build();

// A scope is needed because HRContext is registered as scoped; EnsureCreated builds the schema
// only when the database does not exist and does not migrate an existing one.
using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<HRContext>().Database.EnsureCreated();

// Only en-US and ar-EG are accepted, and any other requested culture falls back to en-US.
app.UseRequestLocalization(new RequestLocalizationOptions().SetDefaultCulture("en-US").AddSupportedCultures("en-US", "ar-EG").AddSupportedUICultures("en-US", "ar-EG"));
app.MapControllers();
app.MapHub<ChatHub>("/chatHub");

app.Run();
