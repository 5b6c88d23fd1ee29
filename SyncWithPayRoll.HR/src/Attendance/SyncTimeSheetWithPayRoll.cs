/*
 * Copies attendance time sheets into the payroll TimeSheet table, updating a row that already
 * exists and inserting one that does not. SyncWithPayRoll reads the payroll connection string on
 * the calling thread and passes the list to Sync on a background task. The caller returns before
 * any row is written, and failures surface only through ReportSyncError. Sync stamps the sheets
 * and then runs one conditional statement per sheet.
 */
using DAL.HR.Entities.Attendance;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Dapper;

namespace SyncWithPayRoll.HR.Attendance;

/// <summary>
/// Upserts attendance sheets into payroll. Unlike the other syncs, it does not call
/// UpdateConfigParameter.
/// </summary>
public class SyncTimeSheetWithPayRoll : SyncCommon
{
	/// <summary>
	/// The task keeps a reference to the caller's list rather than a copy, so changes the caller
	/// makes after returning can be seen by Sync while it runs.
	/// </summary>
	public static void SyncWithPayRoll(List<TimeSheet> entities)
	{
		string connectionString = DAL.HR.ApplicationContext.ConnectionManager.BranchConnectionString;
		string payrollConnectionString = DAL.HR.ApplicationContext.ConnectionManager.PayrollConnectionString;
		// The returned task is not awaited, so an exception thrown in Sync reaches only the catch
		// below.
		Task.Run(() =>
		{
			try
			{
				Sync(entities, payrollConnectionString);
			}
			catch (Exception ex)
			{
				ReportSyncError(ex);
			}
		});
	}
	/// <summary>
	/// When called directly, it runs synchronously. It sets MDT on the caller's own entities, so
	/// the caller sees the new stamp afterwards. An empty list runs no statement, and a null list
	/// throws at ForEach.
	/// </summary>
	public static void Sync(List<TimeSheet> entities, string payrollConnectionString)
	{
		// Every sheet gets the same new timestamp.
		var now = DateTime.Now;
		entities.ForEach(p => p.MDT = now);
		// A row is matched on EmployeeCode, Period, PYear and Serial together. Day columns
		// [01]..[31] are filled from properties C01..C31.
		string query = @"
                        IF EXISTS (SELECT 1 FROM [dbo].[TimeSheet] WHERE [EmployeeCode] = @EmployeeCode AND [Period] = @Period AND [PYear] = @PYear AND [Serial] = @Serial )
                        BEGIN
                        UPDATE [dbo].[TimeSheet] SET [SectionCode] = @SectionCode, [MDT] = @MDT,
                                                     [01] = @C01, [02] = @C02, [03] = @C03, [04] = @C04, [05] = @C05, [06] = @C06, [07] = @C07, [08] = @C08, [09] = @C09, [10] = @C10,
                                                     [11] = @C11, [12] = @C12, [13] = @C13, [14] = @C14, [15] = @C15, [16] = @C16, [17] = @C17, [18] = @C18, [19] = @C19, [20] = @C20,
                                                     [21] = @C21, [22] = @C22, [23] = @C23, [24] = @C24, [25] = @C25, [26] = @C26, [27] = @C27, [28] = @C28, [29] = @C29, [30] = @C30, [31] = @C31
                        WHERE [EmployeeCode] = @EmployeeCode AND [Period] = @Period AND [PYear] = @PYear AND [Serial] = @Serial;
                        END
                        ELSE
                        BEGIN
                        INSERT INTO [dbo].[TimeSheet] ([EmployeeCode], [Period], [PYear], [Serial], [SectionCode], [MDT],
                                                       [01], [02], [03], [04], [05], [06], [07], [08], [09], [10],
                                                       [11], [12], [13], [14], [15], [16], [17], [18], [19], [20],
                                                       [21], [22], [23], [24], [25], [26], [27], [28], [29], [30], [31]
                                                      ) VALUES (
                                                        @EmployeeCode, @Period, @PYear, @Serial, @SectionCode, @MDT,
                                                        @C01, @C02, @C03, @C04, @C05, @C06, @C07, @C08, @C09, @C10,
                                                        @C11, @C12, @C13, @C14, @C15, @C16, @C17, @C18, @C19, @C20,
                                                        @C21, @C22, @C23, @C24, @C25, @C26, @C27, @C28, @C29, @C30, @C31);
                        END";
		using IDbConnection payrollConn = new SqlConnection(payrollConnectionString);
		// Dapper runs the statement once per sheet with no enclosing transaction, so a failure
		// part way leaves the earlier sheets written.
		payrollConn.Execute(query, entities);
	}
}
