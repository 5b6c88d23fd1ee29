/*
 * Holds connection and branch state in static properties shared by the whole process. Callers set
 * dbServer, dbName and logDbName, then call SetAppConnectionString to build the branch strings.
 * After dbClientServer and BranchId are set, SetPayrollConnectionString looks up the branch row in
 * the client database. From that row it derives the payroll and log strings and the country code.
 */
using System.Collections.Generic;
using System.Linq;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using DALTATO.Dapper;

namespace DAL.HR.ApplicationContext
{

    public class ConnectionManager
    {
        #region connection and user info
        public static string dbServer { get; set; }
        public static string dbClientServer { get; set; }
        public static string dbName { get; set; }
        public static string logDbName { get; set; }

        private static string dbClientName => "DALTATO.ERP_Client";
        public static string PayrollServerName { get; set; }
        public static string PayrollDataBaseName { get; set; }
        public static string BranchConnectionString { get; set; }
        public static string BranchLogConnectionString { get; set; }
        public static string PayrollConnectionString { get; set; }
        public static string ErpClientConnectionString { get; set; }

        public static BranchModel Branch { get; set; }
        public static int ClientCode { get; set; }
        public static int ActionBy { get; set; }
        public static int BranchId { get; set; }
        public static bool SyncWithPayroll { get; set; }
        public static string CountryCode { get; set; }
        #endregion
        public static void SetAppConnectionString()
            {
            // The result is an empty string when either the server or the database name is
            // missing, but the log string below is built regardless.
            BranchConnectionString = string.IsNullOrEmpty(dbServer) || string.IsNullOrEmpty(dbName) ? string.Empty : ConnectionStringData.GetConnectionString(server: dbServer, database: dbName);
            BranchLogConnectionString = ConnectionStringData.GetConnectionString(server: dbServer, database: logDbName);
            // Passes the new string to ConnectionStringData before asking it to check validity.
            ConnectionStringData.BranchConnectionString = BranchConnectionString;
            ConnectionStringData.CheckConnectionStringValid();
        }

        public static void SetPayrollConnectionString()
        {
            // Does nothing unless a client server is set and BranchId is positive, so earlier
            // values stay in place.
            if (!string.IsNullOrEmpty(dbClientServer) && BranchId > 0)
            {
                ErpClientConnectionString = ConnectionStringData.GetConnectionString(server: dbClientServer, database: dbClientName);

                var branchParameters = new Dictionary<string, object> { { "BranchId", BranchId } };
                Branch = DapperDataLayer.Query<BranchModel>(ErpClientConnectionString, "SELECT * FROM Branches WHERE BranchId=@BranchId", branchParameters).FirstOrDefault();
                PayrollConnectionString = ConnectionStringData.GetConnectionString(server: Branch.PayrollServerName, database: Branch.PayrollDataBaseName);
                // Replaces the log string set by SetAppConnectionString. It keeps dbServer but
                // takes the database name from the branch row.
                BranchLogConnectionString = ConnectionStringData.GetConnectionString(server: dbServer, database: Branch.LogDatabaseName);
                // Reads the first ValueSetting for this branch with AppSettingId 3; CountryCode is
                // null when no row matches.
                CountryCode = DapperDataLayer.Query<string>(ErpClientConnectionString, "  select ValueSetting from AppSettingsBranches where  BranchId=@BranchId and AppSettingId=3 ", branchParameters).FirstOrDefault();
            }
        }

    }

}
