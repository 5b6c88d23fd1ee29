// Stands in for the maker's framework: DALTATO.Dapper (SQL on SQL Server connections through Dapper).
using global::Dapper;
using System.Data.SqlClient;

namespace DALTATO.Dapper
{
    /// <summary>Runs SQL on a new connection per call; @Name parameters come from the dictionary keys.</summary>
    public static class DapperDataLayer
    {
        public static IEnumerable<T> Query<T>(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            using var connection = new SqlConnection(connectionString);
            return connection.Query<T>(sql, parameters == null ? null : new DynamicParameters(parameters)).ToList();
        }

        public static int Execute(string connectionString, string sql)
        {
            using var connection = new SqlConnection(connectionString);
            return connection.Execute(sql);
        }
    }

    public static class ConnectionStringData
    {
        public static string BranchConnectionString { get; set; }

        public static string GetConnectionString(string server, string database) => $"Server={server};Database={database};Trusted_Connection=True;";

        /// <summary>Opens and closes the branch connection, so a wrong string fails here.</summary>
        public static void CheckConnectionStringValid()
        {
            if (string.IsNullOrEmpty(BranchConnectionString)) return;
            using var connection = new SqlConnection(BranchConnectionString);
            connection.Open();
            connection.Close();
        }
    }
}
