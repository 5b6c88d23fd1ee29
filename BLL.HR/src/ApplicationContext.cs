using SharedKernel.Global.Helper;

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
        public Language CurrentLanguage => global::DAL.HR.ApplicationContext.AppConfiguration.CurrentLanguage;
        public bool IsArabic => global::DAL.HR.ApplicationContext.AppConfiguration.IsArabic;
        public string CountryCode => global::DAL.HR.ApplicationContext.AppConfiguration.CountryCode;
    }

    public class Connections
    {
        public bool SyncWithPayroll => global::DAL.HR.ApplicationContext.ConnectionManager.SyncWithPayroll;
        public string BranchConnectionString => global::DAL.HR.ApplicationContext.ConnectionManager.BranchConnectionString;
        public string PayrollConnectionString => global::DAL.HR.ApplicationContext.ConnectionManager.PayrollConnectionString;
    }

    /// <summary>
    /// The current language, comparable with any of the language enums (by member name) or with a
    /// CurrentLanguage byte code.
    /// </summary>
    public readonly struct Language
    {
        private readonly bool _isArabic;
        private Language(bool isArabic) => _isArabic = isArabic;
        public static implicit operator Language(System.Enum value) => new(value.ToString() == nameof(CurrentLanguage.Arabic));
        public static implicit operator Language(byte code) => new(code == (byte)CurrentLanguage.Arabic);
        public static bool operator ==(Language a, Language b) => a._isArabic == b._isArabic;
        public static bool operator !=(Language a, Language b) => a._isArabic != b._isArabic;
        public override bool Equals(object obj) => obj is Language other && other._isArabic == _isArabic;
        public override int GetHashCode() => _isArabic.GetHashCode();
    }
}
