/*
 * Copies health cards into the payroll HealthCard table, keyed by EmployeeCode. Unlike the other
 * sync classes, callers pass both the branch and payroll connection strings, and the delete runs
 * in its own background task. Both the save and the delete follow the same pattern: the payroll
 * statement runs first, then UpdateConfigParameter on the branch connection, with any exception
 * reported. isAdd is used as given, with no existence check.
 */
using DAL.HR.Entities;
using DALTATO.Dapper;
using System;
using System.Data;
using System.Threading.Tasks;
using Dapper;

using System.Data.SqlClient;
namespace SyncWithPayRoll.HR;

public class SyncHealthCardWithPayRoll : SyncCommon
{
    public static void SyncWithPayRoll(string connectionString, string payrollConnectionString, HealthCard entity, bool isAdd)
    {
        Task.Run(() =>
        {
            try
            {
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
    public static void SyncDeleteHealthCard(string connectionString, string payrollConnectionString, int employeeCode)
    {
        Task.Run(() =>
        {
            try
            {
                // The int employee code is interpolated into the statement, and every HealthCard
                // row for that employee is removed. A delete that matches nothing still reaches
                // UpdateConfigParameter.
                DapperDataLayer.Execute(payrollConnectionString, $"Delete from  HealthCard where EmployeeCode={employeeCode}");
                UpdateConfigParameter(connectionString);
            }
            catch (Exception ex)
            {
                ReportSyncError(ex);
            }
        });
    }

    public static void Add(HealthCard entity, string payrollConnectionString)
    {
        string str = $@"
          INSERT INTO HealthCard (
             EmployeeCode, CardNumber,IssueDate,ExpireDate,IssuePlace,IssueDateHijri,ExpireDateHijri,
    EndTrainingDate, EndTrainingDateHijri, InvoiceNumber,InvoiceDate,InvoiceDateHijri,MDT
   ) 
   VALUES (
     @EmployeeCode, @CardNumber,@IssueDate,@ExpireDate,@IssuePlace,@IssueDateHijri,@ExpireDateHijri, 
    @EndTrainingDate,@EndTrainingDateHijri,@InvoiceNumber,@InvoiceDate,@InvoiceDateHijri,GETDATE()
   );";

        using IDbConnection connection = new SqlConnection(payrollConnectionString);

        connection.Execute(str, entity);
    }

    public static void Update(HealthCard entity, string payrollConnectionString)
    {
        // EmployeeCode appears in both SET and WHERE with the same value, so it is rewritten
        // unchanged. All of that employee's rows receive the new card data and a fresh MDT.
        string str = $@"
    UPDATE HealthCard SET
    EmployeeCode = @EmployeeCode,
    CardNumber = @CardNumber,
    IssueDate = @IssueDate,
    ExpireDate = @ExpireDate,
    IssuePlace = @IssuePlace,
    IssueDateHijri = @IssueDateHijri,
    ExpireDateHijri = @ExpireDateHijri,
    EndTrainingDate = @EndTrainingDate,
    EndTrainingDateHijri = @EndTrainingDateHijri,
    InvoiceNumber = @InvoiceNumber,
    InvoiceDate = @InvoiceDate,
    InvoiceDateHijri = @InvoiceDateHijri,
    MDT = GETDATE()
    WHERE EmployeeCode = @EmployeeCode;";

        using IDbConnection connection = new SqlConnection(payrollConnectionString);

        connection.Execute(str, entity);
    }
}
