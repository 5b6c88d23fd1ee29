/*
 * Mirrors HR penalty records into the payroll Penalties table. SyncWithPayRoll picks Add or Update
 * by isAdd, then calls UpdateConfigParameter with the branch connection. Deletes go through
 * SyncDelete with a statement keyed by Serial. Both writes bind the Penalties entity's properties
 * by name and add the looked-up user name as an audit column, with the timestamp taken from the
 * database server.
 */
using DAL.HR;
using DAL.HR.Entities;
using Dapper;
using Models.HR;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;

namespace SyncWithPayRoll.HR;

/// <summary>
/// Mirrors penalties into payroll on a background task. Unlike leave transactions, no service is
/// run afterwards, and exceptions are reported by ReportSyncError.
/// </summary>
public class SyncPenaltyWithPayRoll : SyncCommon
{
	public static void SyncWithPayRoll(Penalties entity, bool isAdd)
	{
		// Both strings are captured before Task.Run, so the task uses the connection settings that
		// were in effect when it was called.
		string connectionString = DAL.HR.ApplicationContext.ConnectionManager.BranchConnectionString;
		string payrollConnectionString = DAL.HR.ApplicationContext.ConnectionManager.PayrollConnectionString;
		Task.Run(() =>
		{
			try
			{
				if (isAdd)
				{
					Add(entity, payrollConnectionString, connectionString);
				}
				else
				{
					Update(entity, payrollConnectionString, connectionString);
				}
				// This is reached only when the write succeeded; an exception skips it.
				UpdateConfigParameter(connectionString);
			}
			catch (Exception ex)
			{
				ReportSyncError(ex);
			}
		});
	}
	public static void SyncDeletePenalty(double serial)
	{
		// The match is on Serial only, so one call removes every Penalties row that carries that
		// serial.
		SyncDelete($"Delete from  Penalties where Serial={serial}");
	}
	#region commandes
	public static void Add(Penalties entity, string payrollConnectionString, string connectionString)
	{
		// The creator id is resolved to a name through the branch database before the insert, so a
		// failed lookup stops the insert.
		string user = GetUserNameById(connectionString, entity.AuditNavigation.CreatedBy);
		StringBuilder query = new();
		query.AppendLine(" INSERT INTO Penalties (");
		query.AppendLine(" Serial, EmployeeCode, PenaltyCode, Once, Date, Amount, Period, PYear, EventDescription,");
		query.AppendLine(" Abate, MainType, OriginalPYear, OriginalPeriod, LinkSerial, Closed, AmountValue, AccApproved, DateHijri, ExpirationDate,");
		query.AppendLine(" ExpirationDateHijri, EventPlace, EventTime, PenaltiesSalary, Approved, DetailsFrom, DetailsTo,AddBy,AddDate");
		query.AppendLine(")");
		query.AppendLine("VALUES (");
		query.AppendLine("  @Serial, @EmployeeCode, @PenaltyCode, @Once, @Date, @Amount, @Period, @PYear, @EventDescription,");
		query.AppendLine(" @Abate, @MainType, @OriginalPYear, @OriginalPeriod, @LinkSerial, @Closed, @AmountValue, @AccApproved, @DateHijri, @ExpirationDate,");
		query.AppendLine(" @ExpirationDateHijri, @EventPlace, @EventTime, @PenaltiesSalary, @Approved, @DetailsFrom, @DetailsTo,@UserName, GETDATE()");
		query.AppendLine(");");
		DynamicParameters parameters = new(entity);
		// UserName is not an entity property, so it is added to the parameters built from the
		// entity. It fills AddBy, while AddDate uses GETDATE().
		parameters.Add("UserName", user);
		using IDbConnection payrollConn = new SqlConnection(payrollConnectionString);
		payrollConn.Execute(query.ToString(), parameters);
	}
	public static void Update(Penalties entity, string payrollConnectionString, string connectionString)
	{
		StringBuilder query = new();
		// When ModifiedBy is null, the lookup is made with id 0.
		string user = GetUserNameById(connectionString, entity.AuditNavigation.ModifiedBy ?? 0);
		query.AppendLine("UPDATE Penalties SET");
		query.AppendLine(" EmployeeCode = @EmployeeCode, PenaltyCode = @PenaltyCode, Once = @Once, Date = @Date, Amount = @Amount, Period = @Period, PYear = @PYear,");
		query.AppendLine(" EventDescription = @EventDescription, Abate = @Abate, MainType = @MainType, OriginalPYear = @OriginalPYear, OriginalPeriod = @OriginalPeriod,");
		query.AppendLine(" LinkSerial = @LinkSerial, Closed = @Closed, AmountValue = @AmountValue, AccApproved = @AccApproved, DateHijri = @DateHijri,");
		query.AppendLine(" ExpirationDate = @ExpirationDate, ExpirationDateHijri = @ExpirationDateHijri, EventPlace = @EventPlace, EventTime = @EventTime,");
		// Every copied column is overwritten, along with LastChangeBy and ChangeDate, while AddBy
		// and AddDate keep their insert values.
		query.AppendLine(" PenaltiesSalary = @PenaltiesSalary, Approved = @Approved, DetailsFrom = @DetailsFrom, DetailsTo = @DetailsTo,LastChangeBy=@UserName,ChangeDate=GETDATE()");

		// Serial is the key, and a missing row gives zero affected rows and no exception.
		query.AppendLine("WHERE Serial = @Serial ;");

		DynamicParameters parameters = new(entity);
		parameters.Add("UserName", user);
		using IDbConnection payrollConn = new SqlConnection(payrollConnectionString);
		payrollConn.Execute(query.ToString(), parameters);
	}
	#endregion
}
