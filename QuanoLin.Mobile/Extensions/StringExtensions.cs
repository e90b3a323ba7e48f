/*
 * String and number helpers that parse and format currency, numbers and dates. All
 * culture-dependent formatting uses the CurrentCultureInfo of a lazily resolved
 * LocalizationService. Parsing is lenient: most helpers return the input text, a default value or
 * an empty string instead of throwing on bad input.
 */
using QuanoLin.Mobile;
using QuanoLin.Mobile.Services;
using SymeFen.Mobile.Controls;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuanoLin
{
    public static class StringExtensions
    {
        /// <summary>
        /// Backing field for the LocalizationService property; filled on first use so the
        /// dependency service is queried only once.
        /// </summary>
        static LocalizationService _LocalizationService;

        /// <summary>
        /// The decimalPlaces argument becomes the precision of the "c" format; for example, 3 gives
        /// "c3".
        /// </summary>
        public static string ToCurrency(this string value, int decimalPlaces = 2)
        {
            // Null or empty input is returned unchanged rather than formatted.
            if (string.IsNullOrEmpty(value)) return value;
            // Text that no supported culture can parse comes back as it was, so callers may get
            // unformatted text.
            if (!value.TryParseAllLocales(out var dbValue)) return value;
            return dbValue.ToString($"c{decimalPlaces}", LocalizationService.CurrentCultureInfo);
        }

        /// <summary>
        /// Tries the culture named by FR_KEY first, then the one named by EN_KEY. The style permits
        /// only a currency symbol and a decimal point, so a leading sign, surrounding spaces or
        /// thousands separators make both attempts fail.
        /// </summary>
        public static bool TryParseAllLocales(this string value, out double result)
        {
            NumberStyles style = NumberStyles.AllowCurrencySymbol | NumberStyles.AllowDecimalPoint;
            CultureInfo frCulture = CultureInfo.CreateSpecificCulture(LocalizationService.FR_KEY);
            if (double.TryParse(value, style, frCulture, out result)) { return true; }
            CultureInfo enCulture = CultureInfo.CreateSpecificCulture(LocalizationService.EN_KEY);
            return double.TryParse(value, style, enCulture, out result);
        }

        /// <summary>
        /// The -1 default doubles as the failure value, and only FormatException is caught. A null
        /// value throws inside RemoveCurrency.
        /// </summary>
        public static double ToDouble(this string value, double defaultValue = -1)
        {
            try
            {
                return Convert.ToDouble(value.RemoveCurrency(), LocalizationService.CurrentCultureInfo);
            }
            catch(FormatException)
            {
                return defaultValue;
            }
        }

        public static decimal ToDecimal(this string value, decimal defaultValue = -1)
        {
            try
            {
                return Convert.ToDecimal(value.RemoveCurrency(), LocalizationService.CurrentCultureInfo);
            }
            catch (FormatException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// int.TryParse here uses the thread's current culture, not the localization service's
        /// culture.
        /// </summary>
        public static int ToInt(this string value, int defaultValue = -1)
        {
            if (int.TryParse(value.RemoveCurrency(), out int i))
            {
                return i;
            }
            return defaultValue;
        }

        /// <summary>
        /// Because -1 is the failure value, text that parses to exactly -1 also yields false.
        /// </summary>
        public static bool IsValidCurrency(this string value)
        {
            return value.ToDouble(-1) != -1;
        }

        public static string RemoveCurrency(this string value)
        {
            // " $" is removed before "$" so a space before a trailing symbol also goes. For
            // example, "12,50 $" becomes "12,50" and "$12" becomes "12". Other currency symbols
            // are left in place.
            return value.Replace(" $","").Replace("$", "");
        }

        public static bool IsEnglishLocale(this string value)
        {
            // The string itself is never read; the result comes only from the localization
            // service.
            return LocalizationService.IsEnglish;
        }

        public static string ToCurrency(this double value)
        {
            return value.ToString("c", LocalizationService.CurrentCultureInfo);
        }

        public static string ToCurrency(this decimal value)
        {
            return value.ToString("c", LocalizationService.CurrentCultureInfo);
        }

        public static string ToFormattedNumber(this double value)
        {
            // "N0" rounds to a whole number with group separators; for example, 1234.6 becomes
            // "1,235" in a culture that groups with commas.
            return value.ToString("N0", LocalizationService.CurrentCultureInfo);
        }

        /// <summary>
        /// If the resolved object is not a LocalizationService, the "as" cast yields null, nothing
        /// is cached, and the caller's member access then fails.
        /// </summary>
        static LocalizationService LocalizationService => _LocalizationService ?? (_LocalizationService = DependencyService.Resolve<ILocalizationService>() as LocalizationService);

        public static string ToDateTime(this string value)
        {
            try
            {
                // DateTime.Parse uses the thread's current culture, while the output uses the
                // service's culture and the app's default date format.
                var time = DateTime.Parse(value);                
                return time.ToString(AppSettings.DefaultDateFormat, LocalizationService.CurrentCultureInfo);
            }
            catch
            {
                // Any parse or format failure returns the original text.
                return value;
            }
        }

        public static string ToDateTimeString(this DateTime value)
        {
            try
            {
                return value.ToString(AppSettings.DefaultDateFormat, LocalizationService.CurrentCultureInfo);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
