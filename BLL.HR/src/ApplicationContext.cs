/*
 * Exposes the DAL.HR language, country and connection settings under the BLL.HR namespace through
 * two static instances of nested forwarding classes. Every property is an expression-bodied
 * getter, so each read fetches the DAL value at that moment and nothing is cached here.
 */
namespace BLL.HR;

/// <summary>
/// Lets the app services' bare ApplicationContext.AppConfiguration / ApplicationContext.ConnectionManager
/// reach the static settings of DAL.HR.ApplicationContext.
/// </summary>
public static class ApplicationContext
{
    public static readonly Configuration AppConfiguration = new();
    public static readonly Connections ConnectionManager = new();

    public class Configuration
    {
        public SharedKernel.Global.Languages CurrentLanguage => global::DAL.HR.ApplicationContext.AppConfiguration.CurrentLanguage;
        public bool IsArabic => global::DAL.HR.ApplicationContext.AppConfiguration.IsArabic;
        public string CountryCode => global::DAL.HR.ApplicationContext.AppConfiguration.CountryCode;
    }

    public class Connections
    {
        /// <summary>
        /// The personal record services read this after each Commit to decide whether to mirror the
        /// change into payroll.
        /// </summary>
        public bool SyncWithPayroll => global::DAL.HR.ApplicationContext.ConnectionManager.SyncWithPayroll;
        public string BranchConnectionString => global::DAL.HR.ApplicationContext.ConnectionManager.BranchConnectionString;
        public string PayrollConnectionString => global::DAL.HR.ApplicationContext.ConnectionManager.PayrollConnectionString;
    }
}
