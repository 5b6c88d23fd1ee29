/*
 * Pushes leave transactions into the payroll LeaveTransaction table. For branches with a nonzero
 * serial, each change is followed by a prepared service run. The data that needs the unit of work
 * is prepared synchronously. The write, the service run and UpdateConfigParameter then run in that
 * order on a background task, and each step runs only if the earlier ones did not throw. Add and
 * Update stamp the payroll row with a user name looked up in the branch database.
 */
using DAL.HR;
using DAL.HR.Entities;
using Dapper;
using Models.HR;
using DALTATO.Dapper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;

namespace SyncWithPayRoll.HR;

/// <summary>
/// Mirrors leave transactions into the payroll database on a background task. Exceptions are
/// reported by ReportSyncError, since the caller has returned by then.
/// </summary>
public class SyncLeaveTransactionWithPayRoll : SyncCommon
{
	public static void SyncWithPayRoll(IUnitOfWork _unitOfWork, LeaveTransaction entity, bool isAdd)
	{
		string connectionString = DAL.HR.ApplicationContext.ConnectionManager.BranchConnectionString;
		string payrollConnectionString = DAL.HR.ApplicationContext.ConnectionManager.PayrollConnectionString;
		// This local Serial is the branch's number and is unrelated to the leave transaction's own
		// Serial. When it is zero, no service run is prepared or executed.
		int Serial = DAL.HR.ApplicationContext.ConnectionManager.Branch.Serial;
		DALTATOServicesDto calcExeDto = new();
		if (Serial != 0)
		{
			// This is prepared on the calling thread, before the task starts, and it reads through
			// the caller's unit of work. When Serial is 0, the empty dto created above is never
			// used.
			calcExeDto = prepareCalcExeDto(_unitOfWork, "V");
		}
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
				if (Serial != 0)
				{
					// This runs only after the payroll write succeeded, so a failed insert or
					// update never triggers the service.
					DALTATOServicesExec(calcExeDto);
				}
				UpdateConfigParameter(connectionString);
			}
			catch (Exception ex)
			{
				ReportSyncError(ex);
			}
		});
	}
	public static void SyncDeleteLeaveTransaction(IUnitOfWork _unitOfWork, double serial)
	{
		string connectionString = DAL.HR.ApplicationContext.ConnectionManager.BranchConnectionString;
		string payrollConnectionString = DAL.HR.ApplicationContext.ConnectionManager.PayrollConnectionString;
		int Serial = DAL.HR.ApplicationContext.ConnectionManager.Branch.Serial;
		DALTATOServicesDto calcExeDto = new();
		if (Serial != 0)
		{
			calcExeDto = prepareCalcExeDto(_unitOfWork, "V");
		}
		Task.Run(() =>
		{
			try
			{
				// The double serial is interpolated into the SQL text. Unlike the penalty and
				// military deletes, this one does not go through SyncDelete, and the service run
				// and config update follow it in the same task.
				DapperDataLayer.Execute(payrollConnectionString, $"Delete from  LeaveTransaction where Serial={serial}");
				if (Serial != 0)
				{
					DALTATOServicesExec(calcExeDto);
				}
				UpdateConfigParameter(connectionString);
			}
			catch (Exception ex)
			{
				ReportSyncError(ex);
			}
		});
	}
	#region commandes
	public static void Add(LeaveTransaction entity, string payrollConnectionString, string connectionString)
	{
		// The name lookup runs inside the background task, so if it fails the error reaches
		// ReportSyncError and nothing is inserted.
		string user = GetUserNameById(connectionString, entity.AuditNavigation.CreatedBy);
		StringBuilder query = new();
		query.AppendLine("INSERT INTO LeaveTransaction (");
		query.AppendLine(" Serial, EmployeeCode, VacationCode, FromDate, ToDate, FromDateHijri, ToDateHijri, Comment,");
		// Return is bracketed because RETURN is a reserved word in T-SQL.
		query.AppendLine(" DaysCount, VacationRequestSerial, MainType, [Return], RequiredReturnNotification, FCClosed,");
		query.AppendLine(" VacationStatusCode, ADaysCount, PenaltySerial,AddBy,AddDate");
		query.AppendLine(")");
		query.AppendLine("VALUES (");
		query.AppendLine(" @Serial, @EmployeeCode, @VacationCode, @FromDate, @ToDate, @FromDateHijri, @ToDateHijri, @Comment,");
		query.AppendLine(" @DaysCount, @VacationRequestSerial, @MainType, @Return, @RequiredReturnNotification, @FCClosed,");
		query.AppendLine(" @VacationStatusCode, @ADaysCount, @PenaltySerial,@UserName,GETDATE()");
		query.AppendLine(");");
		DynamicParameters parameters = new(entity);
		// The DynamicParameters built from the entity expose its properties as parameters.
		// UserName is added on top of them and lands in AddBy.
		parameters.Add("UserName", user);
		using IDbConnection payrollConn = new SqlConnection(payrollConnectionString);
		payrollConn.Execute(query.ToString(), parameters);
	}
	public static void Update(LeaveTransaction entity, string payrollConnectionString, string connectionString)
	{
		// When ModifiedBy is null, the lookup is made with user id 0.
		string user = GetUserNameById(connectionString, entity.AuditNavigation.ModifiedBy ?? 0);
		StringBuilder query = new();
		query.AppendLine("UPDATE LeaveTransaction SET");
		query.AppendLine(" EmployeeCode = @EmployeeCode,VacationCode = @VacationCode,FromDate = @FromDate,");
		query.AppendLine(" ToDate = @ToDate,FromDateHijri = @FromDateHijri,ToDateHijri = @ToDateHijri,");
		query.AppendLine(" Comment = @Comment,DaysCount = @DaysCount,VacationRequestSerial = @VacationRequestSerial,");
		query.AppendLine(" MainType = @MainType,[Return] = @Return,RequiredReturnNotification = @RequiredReturnNotification,");
		query.AppendLine(" FCClosed = @FCClosed,VacationStatusCode = @VacationStatusCode,ADaysCount = @ADaysCount,");
		query.AppendLine(" PenaltySerial = @PenaltySerial,");
		query.AppendLine(" LastChangeBy = @UserName,ChangeDate=GETDATE()");
		// Serial identifies the row and is not itself updated.
		query.AppendLine("WHERE Serial = @Serial;");
		DynamicParameters parameters = new(entity);
		parameters.Add("UserName", user);
		using IDbConnection payrollConn = new SqlConnection(payrollConnectionString);
		payrollConn.Execute(query.ToString(), parameters);
	}
	#endregion
}
