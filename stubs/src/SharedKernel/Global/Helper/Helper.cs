// Stands in for the maker's framework: SharedKernel.Global.Helper (dates, HR lookups, employee images, income tax, config keys).
using System.Globalization;
using DALTATO.Dapper;

namespace SharedKernel.Global.Helper
{
    public static class DateUtilities
    {
        /// <summary>Hijri text "yyyy/MM/dd" (Umm al-Qura, else tabular Hijri beyond its range; "" when neither covers the date). Mode 0 is the default format.</summary>
        public static string ConvertDateToHijri(DateTime date, byte mode)
        {
            foreach (Calendar cal in new Calendar[] { new UmAlQuraCalendar(), new HijriCalendar() })
                if (date >= cal.MinSupportedDateTime && date <= cal.MaxSupportedDateTime)
                    return $"{cal.GetYear(date):D4}/{cal.GetMonth(date):D2}/{cal.GetDayOfMonth(date):D2}";
            return string.Empty;
        }
    }

    public static class ConfigParametersKeys
    {
        public const string WFShowHijriDate = "WFShowHijriDate";
    }

    public class HRStatusModel
    {
        public int? HRStatusCode { get; set; }
    }

    /// <summary>HR lookups on the branch database and the employee image store.</summary>
    public class HRCommonFunctions
    {
        /// <summary>Folder the employee images are written to, and the URL it is served under.</summary>
        public static string ImagesFolder { get; set; } = "EmployeeImages";
        public static string ImagesUrl { get; set; } = "/EmployeeImages";
        public const string DefaultMaleImage = "male.png", DefaultFemaleImage = "female.png";

        /// <summary>Active employees linked to the user in SecurityUserEmployee (plus the user's own employee). Without shwBackDateEmployee, employees whose resignation date has passed are left out.</summary>
        public static List<int> GetActiveEmployeeByUserPrivilege(int userId, bool shwBackDateEmployee)
        {
            var sql = "SELECT emp.EmployeeCode FROM Employees AS emp WHERE emp.Active = 1"
                + (shwBackDateEmployee ? "" : " AND (emp.ResignationDate IS NULL OR emp.ResignationDate >= @Today)")
                + " AND (emp.EmployeeCode IN (SELECT EmployeeCode FROM SecurityUserEmployee WHERE SecurityUserCode = @SecurityUserCode)"
                + " OR emp.EmployeeCode IN (SELECT EmployeeCode FROM SecurityUser WHERE SecurityUserCode = @SecurityUserCode))";
            return DapperDataLayer.Query<int>(ConnectionStringData.BranchConnectionString, sql,
                new Dictionary<string, object> { { "SecurityUserCode", userId }, { "Today", DateTime.Today } }).ToList();
        }

        public static string FormatDate(DateTime? date, string hijri)
        {
            if (!date.HasValue) return string.Empty;
            var text = date.Value.ToString("yyyy-MM-dd");
            return string.IsNullOrEmpty(hijri) ? text : text + " - " + hijri;
        }

        /// <summary>Image URL keyed by the GUID, else the code; the default male/female image when none is stored.</summary>
        public static void GetImagePathUser(string employeeCode, string employeeGuide, bool? sex, out string path)
        {
            var file = (string.IsNullOrEmpty(employeeGuide) ? employeeCode : employeeGuide) + ".png";
            if (!File.Exists(Path.Combine(ImagesFolder, file)))
                file = sex == false ? DefaultFemaleImage : DefaultMaleImage;
            path = $"{ImagesUrl}/{file}";
        }

        public static IEnumerable<HRStatusModel> GetHRStatus(int active)
        {
            return DapperDataLayer.Query<HRStatusModel>(ConnectionStringData.BranchConnectionString,
                "SELECT HRStatusCode FROM HRStatus WHERE HRActive = @Active", new Dictionary<string, object> { { "Active", active } });
        }

        /// <summary>Writes a base64 image (a data-URL prefix is allowed) as key.png; a value that is not base64, such as an image URL sent back, is not an image and is skipped.</summary>
        public void SaveUserImage(string image, string key)
        {
            if (string.IsNullOrEmpty(image) || string.IsNullOrEmpty(key)) return;
            var data = image.Substring(image.IndexOf(',') + 1);
            var bytes = new byte[data.Length];
            if (!Convert.TryFromBase64String(data, bytes, out var length)) return;
            Directory.CreateDirectory(ImagesFolder);
            File.WriteAllBytes(Path.Combine(ImagesFolder, key + ".png"), bytes[..length]);
        }
    }

    /// <summary>Egyptian income tax (2023 brackets) on a monthly taxable amount.</summary>
    public class TaxCalculationProcess
    {
        private static readonly (double Limit, double Rate)[] Brackets =
            { (40000, 0), (55000, 0.10), (70000, 0.15), (200000, 0.20), (400000, 0.225), (double.MaxValue, 0.25) };
        private readonly double _amount;

        public TaxCalculationProcess(double amount) => _amount = amount;

        /// <summary>Yearly tax on amount × 12; the caller divides by 12 for the month.</summary>
        public double CalcMonthlyTaxes()
        {
            double yearly = _amount * 12, tax = 0, lower = 0;
            foreach (var (limit, rate) in Brackets)
            {
                if (yearly <= lower) break;
                tax += (Math.Min(yearly, limit) - lower) * rate;
                lower = limit;
            }
            return tax;
        }
    }
}
