/*
 * Mirrors each employee's WorkCube record into payroll, keyed by EmployeeCode rather than a
 * serial. A save runs on a background task and turns into an update when payroll already has a row
 * for that employee. A delete removes rows by employee code through the shared delete helper. A
 * successful write sets the branch sync flag; a failure is only written to the error console.
 */
using DAL.HR.ApplicationContext;
using DALTATO.Dapper;
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;
using DAL.HR;
using Models.HR;

namespace SyncWithPayRoll.HR
{
    public class SyncWorkCubeWithPayRoll : SyncCommon
    {
        public static void SyncWithPayRoll(DAL.HR.Entities.Personal.WorkCube entity, bool isAdd)
        {
            var connectionString = ConnectionManager.BranchConnectionString;
            var payrollConnectionString = ConnectionManager.PayrollConnectionString;

            Task.Run(() =>
            {
                try
                {
                    if (isAdd)
                    {
                        // Returns 1 when any payroll row exists for the employee and null when
                        // none does. An add for an employee already present therefore updates the
                        // existing row instead of inserting a second one.
                        var exists = DapperDataLayer.Query<int?>(payrollConnectionString, "SELECT 1 FROM WorkCube WHERE EmployeeCode = @EmployeeCode", new Dictionary<string, object> { { "EmployeeCode", entity.EmployeeCode } }).FirstOrDefault();
                        if (exists == 1)
                        {
                            // Changes only the choice made below; the caller's argument was passed
                            // by value and is unaffected.
                            isAdd = false;
                        }
                    }
                    if (isAdd)
                    {
                        Add(entity, payrollConnectionString);
                    }
                    else
                    {
                        // Also reached for an add whose employee was found above.
                        Update(entity, payrollConnectionString);
                    }

                    UpdateConfigParameter(connectionString);
                }
                catch (Exception ex)
                {
                    ReportSyncError(ex);
                }
            });
        }

        public static void SyncDeleteWorkCube(int employeeCode)
        {
            // Runs in the background through SyncDelete and removes every payroll WorkCube row for
            // the employee.
            SyncDelete($"Delete from  WorkCube where EmployeeCode={employeeCode}");
        }

        public static void Add(DAL.HR.Entities.Personal.WorkCube entity, string payrollConnectionString)
        {
            var sb = new StringBuilder();

            sb.AppendLine("INSERT INTO WorkCube (");
            sb.AppendLine("  EmployeeCode, CubeIssueDate, CubeIssuePlace,");
            sb.AppendLine(" CubeSavedDate, CubeIssueNumber, CubeIssueDateHijri, CubeSavedDateHijri,MDT");
            sb.AppendLine(")");
            sb.AppendLine("VALUES (");
            sb.AppendLine(" @EmployeeCode, @CubeIssueDate, @CubeIssuePlace,");
            // Each @name is filled from the entity property of the same name, and MDT takes the
            // database server's time.
            sb.AppendLine(" @CubeSavedDate, @CubeIssueNumber, @CubeIssueDateHijri, @CubeSavedDateHijri,GETDATE()");
            sb.AppendLine(");");
            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {
                db.Execute(sb.ToString(), entity);
            }
        }

        public static void Update(DAL.HR.Entities.Personal.WorkCube entity, string payrollConnectionString)
        {
            var sb = new StringBuilder();
            sb.AppendLine(" UPDATE WorkCube SET");
            sb.AppendLine(" CubeIssueDate = @CubeIssueDate, CubeIssuePlace = @CubeIssuePlace, CubeSavedDate = @CubeSavedDate,");
            sb.AppendLine(" CubeIssueNumber = @CubeIssueNumber, CubeIssueDateHijri = @CubeIssueDateHijri, CubeSavedDateHijri = @CubeSavedDateHijri,");
            sb.AppendLine(" MDT = GETDATE()");
            // EmployeeCode is the match key and is not rewritten. Every row with that code gets
            // the same values, and when no row matches nothing changes and no error is raised.
            sb.AppendLine(" WHERE EmployeeCode = @EmployeeCode;");
            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {
                db.Execute(sb.ToString(), entity);
            }
        }

    }
}
