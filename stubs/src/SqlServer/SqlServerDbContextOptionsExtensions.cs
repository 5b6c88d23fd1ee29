// Stands in for EF Core's SQL Server provider: UseSqlServer hands on to SQLite over the SqlConnection stand-in.
using System.Data.SqlClient;

namespace Microsoft.EntityFrameworkCore
{
    public static class SqlServerDbContextOptionsExtensions
    {
        /// <summary>
        /// The context owns a new SqlConnection for the string. After EnsureCreated has made the model's
        /// tables, sql/&lt;Database&gt;.seed.sql (if present) adds the host-owned tables and rows. SQLite
        /// cannot join a TransactionScope, so inside one each save commits on its own.
        /// </summary>
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString,
            Action<Infrastructure.SqliteDbContextOptionsBuilder> sqlServerOptionsAction = null) =>
            optionsBuilder.UseSqlite(new SqlConnection(connectionString), contextOwnsConnection: true, sqlServerOptionsAction)
                .ConfigureWarnings(w => w.Ignore(Microsoft.EntityFrameworkCore.Diagnostics.RelationalEventId.AmbientTransactionWarning))
                .UseSeeding((context, _) => Seed(context))
                .UseAsyncSeeding((context, _, _) =>
                {
                    Seed(context);
                    return Task.CompletedTask;
                });

        private static void Seed(DbContext context)
        {
            context.Database.OpenConnection();
            try
            {
                ((SqlConnection)context.Database.GetDbConnection()).RunScript(".seed.sql");
            }
            finally
            {
                context.Database.CloseConnection();
            }
        }
    }
}
