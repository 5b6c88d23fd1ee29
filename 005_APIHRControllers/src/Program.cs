using DAL.HR;
using DAL.HR.ApplicationContext;

var builder = WebApplication.CreateBuilder(args);
var settings = builder.Configuration;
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
ConnectionManager.SetAppConnectionString();
ConnectionManager.SetPayrollConnectionString();

builder.Services.AddControllers();
builder.Services.AddDbContext<HRContext>();
builder.Services.AddScoped<IUnitOfWork, UnitOfWork>();

var app = builder.Build();

using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<HRContext>().Database.EnsureCreated();

app.MapControllers();

app.Run();
