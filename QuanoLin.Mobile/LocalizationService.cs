/*
 * Locale and string service registered with Xamarin.Forms DependencyService. The current locale
 * comes from AppPreferences and falls back to en-CA; switching stores the new locale and applies
 * it as the UI culture. Strings come from an embedded JSON table of sections, read once and merged
 * per request over a common section.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Forms;

[assembly: Dependency(typeof(QuanoLin.Mobile.LocalizationService))]

namespace QuanoLin.Mobile
{
    public class LocalizationService : ILocalizationService
    {
        public const string EN_KEY = "en-CA";
        public const string FR_KEY = "fr-CA";
        private const string STRINGS_RESOURCE = "QuanoLin.Mobile.Strings.json";

        /// <summary>
        /// Static, so the parsed resource is shared by all instances and read only on the first
        /// GetTexts call.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _Texts;

        public string CurrentLocale => SingletonManager<AppPreferences>.Default.CurrentLocale ?? EN_KEY;

        public bool IsEnglish => CurrentLocale == EN_KEY;

        public CultureInfo CurrentCultureInfo => new CultureInfo(CurrentLocale);

        public void ChangeLocaleToEnglish()
        {
            SetLocale(EN_KEY);
        }

        public void ChangeLocaleToFrench()
        {
            SetLocale(FR_KEY);
        }

        public void SwapLocales()
        {
            SetLocale(IsEnglish ? FR_KEY : EN_KEY);
        }

        private void SetLocale(string locale)
        {
            SingletonManager<AppPreferences>.Default.CurrentLocale = locale;
            // CurrentCultureInfo reads the preference just written, so these two lines must stay
            // in this order.
            CultureInfo.CurrentUICulture = CurrentCultureInfo;
        }

        public IDictionary<string, string> GetTexts(string section)
        {
            if (_Texts == null)
            {
                using (var reader = new StreamReader(typeof(LocalizationService).Assembly.GetManifestResourceStream(STRINGS_RESOURCE)))
                {
                    _Texts = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(reader.ReadToEnd());
                }
            }

            // A view's texts fall back on the common ones ("Common", "Common.Loading").
            var common = section.EndsWith(".Loading") ? "Common.Loading" : "Common";
            // For "Login.Loading" the base is "Common.Loading", and for "Login" it is "Common".
            // The copy leaves the cache unchanged, and a missing base gives an empty table.
            var texts = new Dictionary<string, string>(_Texts.TryGetValue(common, out var shared) ? shared : new Dictionary<string, string>());
            if (_Texts.TryGetValue(section, out var own))
            {
                // Section texts override common ones with the same key; an unknown section returns
                // only the common texts.
                foreach (var text in own)
                {
                    texts[text.Key] = text.Value;
                }
            }

            return texts;
        }
    }
}
