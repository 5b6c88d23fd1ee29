using DAL.HR.ApplicationContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Migrations.HR
{
    /// <summary>
    /// Builds HRContext with this assembly as its migrations assembly, for the EF tools and for
    /// Database.Migrate(). Takes the branch connection string as the first argument, else the
    /// configured one. The model is wider than the migrations here, so that difference is not
    /// reported as pending changes.
    /// </summary>
    public class HRContextFactory : IDesignTimeDbContextFactory<HRContext>
    {
        public HRContext CreateDbContext(string[] args)
        {
            var connectionString = args.Length > 0 ? args[0] : new AppConfiguration().SqlConnectionString;
            var options = new DbContextOptionsBuilder<HRContext>()
                .UseSqlite(new System.Data.SqlClient.SqlConnection(connectionString), true, b => b.MigrationsAssembly(typeof(HRContextFactory).Assembly.GetName().Name))
                .ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning))
                .Options;
            return new HRContext(options);
        }
    }
}
