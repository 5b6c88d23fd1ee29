using DAL.HR.ApplicationContext;
using DALTATO.Dapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Configuration;

namespace Migrations.HR
{
    /// <summary>
    /// Builds HRContext with this assembly as its migrations assembly, for the EF tools and for
    /// Database.Migrate(). Takes the branch connection string as the first argument, else the
    /// branch database that the API's settings name. The model is wider than the migrations here,
    /// so that difference is not reported as pending changes.
    /// </summary>
    public class HRContextFactory : IDesignTimeDbContextFactory<HRContext>
    {
        public HRContext CreateDbContext(string[] args)
        {
            var connectionString = args.Length > 0 ? args[0] : SettingsConnectionString();
            var options = new DbContextOptionsBuilder<HRContext>();
            options.UseSqlServer(connectionString, b => b.MigrationsAssembly(typeof(HRContextFactory).Assembly.GetName().Name))
                .ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning));
            return new HRContext(options.Options);
        }

        /// <summary>
        /// dbServer and dbName of API.HR/appsettings.json, or of environment variables
        /// of the same names. The EF tools run in this project's folder, beside the API's.
        /// </summary>
        private static string SettingsConnectionString()
        {
            var api = Path.GetFullPath("../API.HR");
            var settings = new ConfigurationBuilder().AddJsonFile(Path.Combine(api, "appsettings.json")).AddEnvironmentVariables().Build();
            return ConnectionStringData.GetConnectionString(Path.GetFullPath(settings["dbServer"], api), settings["dbName"]);
        }
    }
}
