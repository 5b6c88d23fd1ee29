/*
 * Copies an employee's health ID card into the payroll EmployeeHealthIDCard table, keyed by
 * EmployeeCode. SyncWithPayRoll runs in a background task. For an add, it first checks payroll for
 * an existing row, and if one is found the add becomes an update. It then writes the card and
 * calls UpdateConfigParameter on the branch database, reporting any exception.
 */
using Dapper;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using System.Data.SqlClient;
using DALTATO.Dapper;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace SyncWithPayRoll.HR;

public class SyncEmployeeHealthIDCardWithPayRoll : SyncCommon
{
	public static void SyncWithPayRoll(EmployeeHealthIDCard entity, bool isAdd)
	{
		var connectionString = ConnectionManager.BranchConnectionString;
		var payrollConnectionString = ConnectionManager.PayrollConnectionString;

		Task.Run(() =>
		{
			try
			{
				if (isAdd)
				{
					string query = $"SELECT 1 FROM EmployeeHealthIDCard WHERE EmployeeCode = {entity.EmployeeCode}";
					// With no matching row, FirstOrDefault gives null and GetValueOrDefault turns
					// it into 0, so isAdd stays true. Only a returned 1 flips it, and an update
					// request is never turned into an add.
					if (DapperDataLayer.Query<int?>(payrollConnectionString, query).FirstOrDefault().GetValueOrDefault() == 1)
					{
						isAdd = false;
					}
				}

				if (isAdd)
					Add(entity, payrollConnectionString);
				else
					Update(entity, payrollConnectionString);


				UpdateConfigParameter(connectionString);
			}
			catch (Exception ex)
			{
				ReportSyncError(ex);
			}
		});
	}

	public static void SyncDeleteEmployeeHealthIDCard(int employeeCode)
	{
		SyncCommon.SyncDelete($"Delete from  EmployeeHealthIDCard where EmployeeCode={employeeCode}");
	}

	public static void Add(EmployeeHealthIDCard entity, string payrollConnectionString)
	{

		string str = @"
          INSERT INTO EmployeeHealthIDCard (
            EmployeeCode, CardNumber, IssuePlace, IssueDate,
    IssueDateHijri, ExpireDate, ExpireDateHijri, HealthIDTypeCode,MDT
   ) 
   VALUES (
       @EmployeeCode, @CardNumber, @IssuePlace, @IssueDate,
    @IssueDateHijri, @ExpireDate, @ExpireDateHijri, @HealthIDTypeCode,GETDATE()
   );";

		using IDbConnection connection = new SqlConnection(payrollConnectionString);


		connection.Execute(str, entity);
	}

	/// <summary>
	/// EmployeeCode is the only filter, so every row for that employee receives the same card data.
	/// </summary>
	public static void Update(EmployeeHealthIDCard entity, string payrollConnectionString)
	{

		string str = @"
     UPDATE EmployeeHealthIDCard SET
    CardNumber = @CardNumber, IssuePlace = @IssuePlace, IssueDate = @IssueDate,
    IssueDateHijri = @IssueDateHijri, ExpireDate = @ExpireDate, ExpireDateHijri = @ExpireDateHijri,
    HealthIDTypeCode = @HealthIDTypeCode,MDT=GETDATE()
    WHERE EmployeeCode = @EmployeeCode;";

		using IDbConnection connection = new SqlConnection(payrollConnectionString);


		connection.Execute(str, entity);
	}
}
