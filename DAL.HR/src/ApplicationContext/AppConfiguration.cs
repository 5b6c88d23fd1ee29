/*
 * Exposes settings for the HR data layer, mostly as static properties that read ConnectionManager
 * on each access. Folder paths nest: ErpPhysicalPath, then _DC, then the branch folder, then HR or
 * EmailFiles. Only SqlConnectionString belongs to an instance.
 */
using System.Globalization;

namespace DAL.HR.ApplicationContext;

public class AppConfiguration
    {
        public AppConfiguration()
        {
            // Copied once at construction, so an instance created before
            // ConnectionManager.SetAppConnectionString runs keeps the old value.
            SqlConnectionString = ConnectionManager.BranchConnectionString;
        }
        #region ConnectionSettings
        public string SqlConnectionString { get; set; }

        #endregion

        #region Folders
        public static string DCenterFolderName => ConnectionManager.Branch.DCenterFolderName;

        public static string BranchConnectionString => ConnectionManager.BranchConnectionString;

        public static string ErpPhysicalPath { get; set; }

        public static string ErpPublishURL { get; set; }
        public static string SolutionPhysicalPath { get; set; }
        public static bool IsHijri => false;

        public static string DcRootFolder => $@"{ErpPhysicalPath}/_DC";

        public static string BranchFolder => $@"{DcRootFolder}/{DCenterFolderName}";

        public static string BranchLogo => $@"{BranchFolder}/{ConnectionManager.dbName}_logo.png";

        /// <summary>
        /// With ErpPhysicalPath "C:/erp" and folder name "B1", this gives "C:/erp/_DC/B1/HR/".
        /// </summary>
        public static string HRFolder => $@"{BranchFolder}/HR/";
        #endregion

        public static string HR => "HR";

        #region Language
    
    /// <summary>
    /// Only the culture ar-EG, in any letter case, maps to Arabic; ar-SA or any other culture gives
    /// English.
    /// </summary>
    public static SharedKernel.Global.Languages CurrentLanguage => CultureInfo.CurrentCulture.Name.ToLower() == "ar-eg" ? SharedKernel.Global.Languages.Arabic : SharedKernel.Global.Languages.English;

    public static bool IsArabic => (CurrentLanguage == SharedKernel.Global.Languages.Arabic);

        #endregion Language

        public static string EmailFilesFolder => $@"{BranchFolder}/EmailFiles/";
        public static string CountryCode => ConnectionManager.CountryCode;
        public static int BranchId => ConnectionManager.BranchId;
    }
