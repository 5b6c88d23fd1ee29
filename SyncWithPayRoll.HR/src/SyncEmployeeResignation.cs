/*
 * Copies an employee's resignation details and resignation reasons from the branch application
 * into the payroll database on a background task. SyncWithPayRoll updates the payroll Employees
 * row, then replaces that employee's reason rows inside one transaction, and finally calls
 * UpdateConfigParameter on the branch connection. SyncDeleteResignationReasons only clears the
 * reasons before making the same call. Both methods read their connection strings before starting
 * the task and pass any exception to ReportSyncError, so callers return at once and never see a
 * failure.
 */
using Dapper;
using DAL.HR.Entities;
using DAL.HR.ApplicationContext;
using System.Data;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALTATO.Dapper;
using System.Threading.Tasks;
using System.Transactions;

namespace SyncWithPayRoll.HR
{
    public class SyncEmployeeResignation: SyncCommon
    {
        public static void SyncWithPayRoll(Employee entity, List<EmployeeResignationReason> resignationReasons)
        {
            // Both strings are read on the calling thread and captured by the task, so the
            // background work uses the values in place when the sync was requested.
            string? connectionString = ConnectionManager.BranchConnectionString;
            string? payrollConnectionString = ConnectionManager.PayrollConnectionString;
            Task.Run(() =>
            {
                try
                {
                    // This update runs outside the transaction scope below, so if replacing the
                    // reasons fails, the employee row keeps its new resignation values.
                    UpdateEmployee(entity, payrollConnectionString);
                    // The old reasons are deleted before the new ones are inserted, so payroll
                    // ends up holding exactly the list passed in. A null or empty list leaves the
                    // employee with no reasons. Both run in one transaction, so a failed insert
                    // keeps the old reasons.
                    using (var scope = new TransactionScope())
                    {
                        DeleteResignationReasons(entity.EmployeeCode, payrollConnectionString);
                        if (resignationReasons != null && resignationReasons.Count > 0)
                        {
                            AddEmployeeResignationReason(resignationReasons, payrollConnectionString, connectionString);
                        }
                        scope.Complete();
                    }
                    // This is reached only when every earlier step succeeded, because any
                    // exception jumps to the catch block.
                    UpdateConfigParameter(connectionString);
                }
                catch (Exception ex)
                {
                    // The exception stops here, and the caller has already returned.
                    ReportSyncError(ex);
                }
            });
        }

        /// <summary>
        /// Clears all payroll resignation reasons for one employee code as a single statement with
        /// no transaction scope.
        /// </summary>
        public static void SyncDeleteResignationReasons(int employeeCode)
        {

            string? connectionString = ConnectionManager.BranchConnectionString;
            string? payrollConnectionString = ConnectionManager.PayrollConnectionString;
            Task.Run(() =>
            {
                try
                {
                    DeleteResignationReasons(employeeCode, payrollConnectionString);
                    UpdateConfigParameter(connectionString);
                }
                catch (Exception ex)
                {
                    ReportSyncError(ex);
                }
            });
        }

        private static void DeleteResignationReasons(int employeeCode, string? payrollConnectionString)
        {
            var sb = new StringBuilder();
            sb.AppendLine(" Delete  from EmployeeResignationReasons ");
            // employeeCode is an int, so the interpolated value can only be digits and an optional
            // minus sign.
            sb.AppendLine($" WHERE EmployeeCode = {employeeCode}");
            DapperDataLayer.Execute(payrollConnectionString, sb.ToString());
        }

        public static void UpdateEmployee(Employee? entity, string payrollConnectionString)
        {
            var sb = new StringBuilder();
            sb.AppendLine("UPDATE Employees SET");
            sb.AppendLine(" ResignationDate = @ResignationDate, ResignationDateHijri = @ResignationDateHijri, Hirable = @Hirable, ");
            sb.AppendLine(" ResignationComment = @ResignationComment,");
            sb.AppendLine(" ResignationCode = @ResignationCode,");
            sb.AppendLine(" ResignationPostingDate = @ResignationPostingDate,");
            sb.AppendLine(" ResignationPostingDateHijri = @ResignationPostingDateHijri,");
            sb.AppendLine(" Active = @Active,");
            sb.AppendLine(" WorkQuitTypeCode = @WorkQuitTypeCode ,");
            sb.AppendLine(" BankCode=@BankCode ");
            sb.AppendLine("WHERE EmployeeCode = @EmployeeCode;");
            using IDbConnection cnn = new SqlConnection(payrollConnectionString);
            // Dapper binds each @ name to the Employee property with the same name. If no row
            // matches EmployeeCode, nothing changes and no error is raised.
            cnn.Execute(sb.ToString(), entity);
        }

        public static void AddEmployeeResignationReason(List<EmployeeResignationReason> resignationReasons, string payrollConn, string connectionString)
        {

            // Only the first reason's audit is used, so every inserted row gets that creator's
            // user name. SyncWithPayRoll calls this method only when the list is not empty.
            var audit = resignationReasons.Select(p => p.Audit).FirstOrDefault();
            // The branch database is read outside the payroll transaction.
            string? userName;
            using (new TransactionScope(TransactionScopeOption.Suppress))
                userName = GetUserNameById(connectionString, audit.CreatedBy);

            var sb = new StringBuilder();


            sb.AppendLine(" INSERT INTO EmployeeResignationReasons (");
            sb.AppendLine("  EmployeeCode, ResignationCode, RecordAddBy, RecordAddDate");
            sb.AppendLine(" )");
            sb.AppendLine("VALUES (");
            sb.AppendLine(" @EmployeeCode, @ResignationCode, @RecordAddBy, @RecordAddDate");
            sb.AppendLine(");");
            // Date drops the time of day, so a creation time of 14:30 is stored as 00:00 on the
            // same day.
            var rows = resignationReasons.Select(r => new
            {
                r.EmployeeCode,
                r.ResignationCode,
                RecordAddBy = userName,
                RecordAddDate = r.Audit.CreationDate.Date
            });
            using IDbConnection cnn = new SqlConnection(payrollConn);
            // Given a sequence, Dapper runs the insert once for each element, on a new connection
            // that joins the ambient transaction opened by SyncWithPayRoll.
            cnn.Execute(sb.ToString(), rows);
        }
    }
}
