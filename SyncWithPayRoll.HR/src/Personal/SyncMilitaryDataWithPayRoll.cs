/*
 * Copies an employee's military record into the payroll database's MilitaryData table.
 * SyncWithPayRoll reads both connection strings, then on a background task runs either Add (an
 * insert) or Update (keyed by EmployeeCode). Only after that write succeeds does it call
 * UpdateConfigParameter against the branch database. Any exception from the write or the config
 * update goes to ReportSyncError instead of the caller, which has already returned. Deletion is
 * handed to the shared SyncDelete helper as a ready-built statement.
 */
using DAL.HR;
using DAL.HR.Entities.Personal;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;
using Dapper;

namespace SyncWithPayRoll.HR.Personal;

public class SyncMilitaryDataWithPayRoll : SyncCommon
{


    public static void SyncWithPayRoll(MilitaryData entity, bool isAdd)
    {
        // Both strings are read here, on the calling thread, so the background task works with the
        // values current at call time rather than reading them later.
        string connectionString = DAL.HR.ApplicationContext.ConnectionManager.BranchConnectionString;
        string payrollConnectionString = DAL.HR.ApplicationContext.ConnectionManager.PayrollConnectionString;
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
                // This is skipped when Add or Update throws, because control jumps straight to the
                // catch.
                UpdateConfigParameter(connectionString);
            }
            catch (Exception ex)
            {
                ReportSyncError(ex);
            }
        });
    }
    public static void SyncDeleteMilitaryData(int employeeCode)
    {
        // The employee code is formatted straight into the statement text, so every MilitaryData
        // row with that code is removed.
        SyncDelete($"Delete from  MilitaryData where EmployeeCode={employeeCode}");
    }

    #region commandes
    public static void Add(MilitaryData entity, string payrollConnectionString)
    {
        StringBuilder query = new();
        query.AppendLine("INSERT INTO MilitaryData (");
        query.AppendLine(" EmployeeCode, MilitaryCode, CityCode, MilitaryDate, MilitaryExpireDate,");
        query.AppendLine(" District, CertificationNumber, IssueDateHijri, ExpireDateHijri,");
        query.AppendLine(" MilitaryDateHijri, MilitaryExpireDateHijri, MilitaryInformation,");
        query.AppendLine(" MilitaryNotes, StandbyExpireDate, StandbyExpireDateHijri, MDT");
        query.AppendLine(")");
        query.AppendLine("VALUES (");
        query.AppendLine(" @EmployeeCode, @MilitaryCode, @CityCode, @MilitaryDate, @MilitaryExpireDate,");
        query.AppendLine(" @District, @CertificationNumber, @IssueDateHijri, @ExpireDateHijri,");
        query.AppendLine(" @MilitaryDateHijri, @MilitaryExpireDateHijri, @MilitaryInformation,");
        query.AppendLine(" @MilitaryNotes, @StandbyExpireDate, @StandbyExpireDateHijri, GETDATE()");
        query.AppendLine(");");

        using IDbConnection payrollConn = new SqlConnection(payrollConnectionString);
        // Dapper fills each @name from the entity property of the same name, and MDT takes the
        // database server's clock rather than the client's.
        payrollConn.Execute(query.ToString(), entity);

    }
    public static void Update(MilitaryData entity, string payrollConnectionString)
    {
        StringBuilder query = new();
        query.AppendLine("UPDATE MilitaryData SET");
        query.AppendLine(" MilitaryCode = @MilitaryCode,");
        query.AppendLine(" CityCode = @CityCode,");
        query.AppendLine(" MilitaryDate = @MilitaryDate,");
        query.AppendLine(" MilitaryExpireDate = @MilitaryExpireDate,");
        query.AppendLine(" District = @District,");
        query.AppendLine(" CertificationNumber = @CertificationNumber,");
        query.AppendLine(" IssueDateHijri = @IssueDateHijri,");
        query.AppendLine(" ExpireDateHijri = @ExpireDateHijri,");
        query.AppendLine(" MilitaryDateHijri = @MilitaryDateHijri,");
        query.AppendLine(" MilitaryExpireDateHijri = @MilitaryExpireDateHijri,");
        query.AppendLine(" MilitaryInformation = @MilitaryInformation,");
        query.AppendLine(" MilitaryNotes = @MilitaryNotes,");
        query.AppendLine(" StandbyExpireDate = @StandbyExpireDate,");
        query.AppendLine(" StandbyExpireDateHijri = @StandbyExpireDateHijri,");
        query.AppendLine(" MDT = GETDATE()");
        // EmployeeCode is the key and is never changed here. If no row matches, the statement
        // affects zero rows and raises no error, because the count that Execute returns is
        // ignored.
        query.AppendLine(" WHERE EmployeeCode = @EmployeeCode;");
        using IDbConnection payrollConn = new SqlConnection(payrollConnectionString);
        payrollConn.Execute(query.ToString(), entity);
    }
    #endregion
}
