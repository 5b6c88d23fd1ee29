// Stands in for the maker's framework: DALTATO.Tafqit (amount in words with the country's currency, via Humanizer).
using System.Globalization;
using Humanizer;

namespace DALTATO.Tafqit
{
    public static class Tafqit
    {
        private static readonly Dictionary<string, (string En, string Ar, string EnPart, string ArPart)> Currencies = new(StringComparer.OrdinalIgnoreCase)
        {
            ["EG"] = ("Egyptian pound", "جنيه مصري", "piasters", "قرش"),
            ["SA"] = ("Saudi riyal", "ريال سعودي", "halalas", "هللة"),
        };

        /// <summary>Language 1 Arabic, 2 English: integer part in words, the currency name, then the hundredths in words when not zero. Unknown or empty country = EG.</summary>
        public static string Convert(decimal amount, int language, string countryCode)
        {
            var currency = Currencies.TryGetValue(countryCode ?? "", out var found) ? found : Currencies["EG"];
            bool arabic = language == 1;
            var culture = CultureInfo.GetCultureInfo(arabic ? "ar" : "en");
            long whole = (long)decimal.Truncate(amount);
            long part = (long)decimal.Round((amount - whole) * 100);
            var text = $"{whole.ToWords(culture)} {(arabic ? currency.Ar : currency.En)}";
            if (part != 0)
                text += $"{(arabic ? " و " : " and ")}{part.ToWords(culture)} {(arabic ? currency.ArPart : currency.EnPart)}";
            return text;
        }
    }
}
