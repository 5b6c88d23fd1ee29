/*
 * Mirrors Keeping records into payroll, matched by Serial. A save inserts or updates the payroll
 * row on a background task, and a delete removes it through the shared delete helper. After a
 * successful write the branch sync flag is set; any failure is only written to the error console.
 */
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using Dapper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;

namespace SyncWithPayRoll.HR
{
    public class SyncKeepingWithPayRoll : SyncCommon
    {
        /// <summary>
        /// isAdd alone decides between insert and update, with no check of what payroll already
        /// holds. The caller returns at once and never learns whether the write succeeded.
        /// </summary>
        public static void SyncWithPayRoll(DAL.HR.Entities.Keeping entity, bool isAdd)
        {
            var connectionString = ConnectionManager.BranchConnectionString;
            var payrollConnectionString = ConnectionManager.PayrollConnectionString;

            Task.Run(() =>
            {
                try
                {
                    if (isAdd)
                    {
                        Add(entity, payrollConnectionString);
                    }
                    else
                    {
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
        public static void SyncDeleteKeeping(double serial)
        {
            // Runs in the background through SyncDelete and removes every payroll Keeping row with
            // this serial.
            SyncDelete($"Delete from  Keeping where Serial={serial}");
        }

        public static void Add(DAL.HR.Entities.Keeping entity, string payrollConnectionString)
        {
            var sb = new StringBuilder();

            sb.AppendLine("INSERT INTO Keeping (");
            sb.AppendLine(" Serial, EmployeeCode,FromDate,KeepingValue,KeepingDeception,Retrieve,RetrieveDate,");
            sb.AppendLine(" KeepingCode, KeepingCount, KeepingDescriptionNumber,MDT");
            sb.AppendLine(")");
            sb.AppendLine("VALUES (");
            sb.AppendLine(" @Serial, @EmployeeCode,@FromDate,@KeepingValue,@KeepingDeception,@Retrieve,@RetrieveDate, ");
            // Dapper fills each @name from the entity property of the same name, so the
            // KeepingCode column takes KeepingTypeCode. MDT is stamped with the database server's
            // time.
            sb.AppendLine(" @KeepingTypeCode,@KeepingCount,@KeepingDescriptionNumber,GETDATE()");
            sb.AppendLine(");");
            // Dapper opens the closed connection for this one call and closes it again; the using
            // block disposes it.
            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {
                db.Execute(sb.ToString(), entity);
            }
        }

        public static void Update(DAL.HR.Entities.Keeping entity, string payrollConnectionString)
        {
            var sb = new StringBuilder();
            sb.AppendLine(" UPDATE Keeping SET");
            sb.AppendLine(" EmployeeCode = @EmployeeCode,");
            sb.AppendLine(" FromDate = @FromDate,");
            sb.AppendLine(" KeepingValue = @KeepingValue,");
            sb.AppendLine(" KeepingDeception = @KeepingDeception,");
            sb.AppendLine(" Retrieve = @Retrieve,");
            sb.AppendLine(" RetrieveDate = @RetrieveDate,");
            sb.AppendLine(" KeepingCode = @KeepingTypeCode,");
            sb.AppendLine(" KeepingCount = @KeepingCount,");
            sb.AppendLine(" KeepingDescriptionNumber = @KeepingDescriptionNumber,");
            sb.AppendLine(" MDT = GETDATE()");
            // Only the row with the entity's Serial is changed. When no row matches, nothing
            // happens and no error is raised, because the affected-row count is ignored.
            sb.AppendLine(" WHERE Serial = @Serial;");
            using (IDbConnection db = new SqlConnection(payrollConnectionString))
            {
                db.Execute(sb.ToString(), entity);
            }
        }

    }
}
