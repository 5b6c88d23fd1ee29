/*
 * Shared helpers for the classes that copy HR records from the branch database into the payroll
 * database. A delete runs its SQL against payroll inside a background task. Only when that
 * succeeds does it set a flag in the branch's ConfigParameter table, and any exception goes to the
 * error console because the caller has already returned. A second path fills a DTO from the branch
 * serial and its closing year and month. It then starts an external executable with those values
 * as command-line arguments and waits for it to exit.
 */
using DAL.HR;
using DAL.HR.ApplicationContext;
using Models.HR;
using DALTATO.Dapper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace SyncWithPayRoll.HR
{
    public class SyncCommon
    {
        /// <summary>
        /// Sets the flag row keyed SyncDataFromERPToPayroll to 'true' on the given connection.
        /// Every sync path in these classes calls it with the branch connection, and only after its
        /// payroll write has succeeded.
        /// </summary>
        protected static void UpdateConfigParameter(string connectionString)
        {
            DapperDataLayer.Execute(connectionString, "update ConfigParameter set ConfigValue = N'true' where ConfigKey = 'SyncDataFromERPToPayroll'");
        }
        protected static void SyncDelete(string query)
        {
            // Both connection strings are read on the calling thread and captured, so the task
            // uses the values current at the call. The method returns before the query has run.
            var connectionString = ConnectionManager.BranchConnectionString;
            var payrollConnectionString = ConnectionManager.PayrollConnectionString;
            Task.Run(() =>
            {
                try
                {
                    DapperDataLayer.Execute(payrollConnectionString, query);
                    // Reached only when the payroll statement did not throw, so a failed delete
                    // leaves the flag as it was.
                    UpdateConfigParameter(connectionString);
                }
                catch (Exception ex)
                {
                    ReportSyncError(ex);
                }
            });              
        }
        /// <summary>
        /// Writes a failed background sync to the host's console log; its caller has returned by then.
        /// </summary>
        protected static void ReportSyncError(Exception ex) => Console.Error.WriteLine($"payroll sync failed: {ex}");
        /// <summary>
        /// Returns the first matching UserName, or null when no SecurityUser row has that code.
        /// </summary>
        protected static string GetUserNameById(string connectionString, int userCode)
        {
            return DapperDataLayer.Query<string>(connectionString, "select UserName from SecurityUser where SecurityUserCode=@UserCode", new Dictionary<string, object> { { "UserCode", userCode } }).FirstOrDefault();
        }
        public static void DALTATOServicesExec(DALTATOServicesDto dto)
        {
            try
            {
                // The arguments are passed in this order, separated by spaces: serial, action,
                // employee code, year, month. A failure to start, such as a missing file, lands in
                // the catch below and is only reported.
                using var process = Process.Start(new ProcessStartInfo
                {
                    FileName = dto.SolutionPhysicalPath + "DALTATOServices.exe",
                    Arguments = $" {dto.Serial} {dto.Action} {dto.EmployeeCode} {dto.Year} {dto.Month}",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                });
                // Both pipes are drained while the process runs, so a full pipe cannot block it.
                var errorRead = process.StandardError.ReadToEndAsync();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // The output text is read only to keep the pipes flowing and is then discarded;
                // the method returns after the process has exited and its error stream is fully
                // read.
                errorRead.Wait();
            }
            catch (Exception ex)
            {
                ReportSyncError(ex);
            }
        }
        public static DALTATOServicesDto prepareCalcExeDto(IUnitOfWork _unitOfWork, string action)     
        {
            int? branchSerial = ConnectionManager.Branch.Serial;
            int SolEndYear = 0;
            int SolEndMonth = 0;
            string SolutionPhysicalPath = AppConfiguration.SolutionPhysicalPath;

            // With serial 0 both lookups are skipped, so Year and Month stay 0. Otherwise the
            // closing year is read first and the closing month is looked up for that year.
            // EmployeeCode is never set here and keeps its default.
            if (branchSerial != 0)
            {
                SolEndYear = _unitOfWork.HRCommonRepo.GetClosingYear();
                SolEndMonth = _unitOfWork.HRCommonRepo.GetClosingMonth(SolEndYear);
            }
            return new DALTATOServicesDto
            {
                Serial = (int)branchSerial,
                Action = action,
                Year = SolEndYear,
                Month = SolEndMonth,
                SolutionPhysicalPath = SolutionPhysicalPath
            };
        }

    }
}
