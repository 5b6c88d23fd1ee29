using DAL.HR;
using Dapper;
using System.Data.SqlClient;

namespace BLL.HR.AppServices;

/// <summary>
/// One more than the highest Serial of a table compared as a number (1 for an empty table), read on
/// the payroll database when the ReadTimeAttandancePayRoll config parameter is true and on the
/// branch database otherwise.
/// </summary>
internal static class NextSerial
{
    public static T Get<T>(IUnitOfWork unitOfWork, string table, string sqlType)
    {
        var onPayroll = Convert.ToBoolean(unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("ReadTimeAttandancePayRoll"));
        using var connection = new SqlConnection(onPayroll ? ApplicationContext.ConnectionManager.PayrollConnectionString : ApplicationContext.ConnectionManager.BranchConnectionString);
        connection.Open();
        return connection.QuerySingle<T>($"SELECT ISNULL(MAX(CAST(Serial AS {sqlType})), 0) + 1 FROM {table};");
    }
}
