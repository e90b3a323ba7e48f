/*
 * Typed accessors over Xamarin.Essentials Preferences, each stored under its own property name as
 * key and reached through a SingletonManager instance. The token response is kept as JSON text
 * while the other values are stored directly, and Clear removes only the token and terms entries.
 */
using Newtonsoft.Json;
using QuanoLin.Mobile.Models;
using SymeFen.Identity;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Essentials;

namespace QuanoLin.Mobile
{
    public class AppPreferences
    {
        public static AppPreferences Default => SingletonManager<AppPreferences>.Default;

        public TokenResponse TokenResponse
        {
            // When nothing is stored, the default text "null" deserializes to a null
            // TokenResponse, so callers see null rather than an exception.
            get => JsonConvert.DeserializeObject<TokenResponse>(Preferences.Get(nameof(TokenResponse), "null"));
            set => Preferences.Set(nameof(TokenResponse), JsonConvert.SerializeObject(value));
        }

        public string RememberedUsername
        {
            get => Preferences.Get(nameof(RememberedUsername), null);
            set => Preferences.Set(nameof(RememberedUsername), value);
        }

        public TermsAcceptedLogItem TermsAccepted
        {
            get => Preferences.Get(nameof(TermsAccepted), null);
            set => Preferences.Set(nameof(TermsAccepted), value);
        }

        public string CurrentLocale
        {
            get => Preferences.Get(nameof(CurrentLocale), null);
            set => Preferences.Set(nameof(CurrentLocale), value);
        }

        public int LastPersonalizationId
        {
            // Defaults to 1 when no value has been stored.
            get => Preferences.Get(nameof(LastPersonalizationId), 1);
            set => Preferences.Set(nameof(LastPersonalizationId), value);
        }

        /// <summary>
        /// The remembered username, locale and personalization id survive Clear.
        /// </summary>
        public void Clear()
        {
            Preferences.Remove(nameof(TokenResponse));
            Preferences.Remove(nameof(TermsAccepted));
        }
    }
}
