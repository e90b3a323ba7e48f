/*
 * Reads claims from the payload segment of a JWT access token. The decoded JSON object is kept in
 * static fields keyed by the access_token string. Every public method first calls LoadTokenCache,
 * so the payload is parsed once per distinct token and re-parsed whenever a different token is
 * passed. The cache is shared by all TokenResponse instances.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Text;

namespace SymeFen.Identity
{
    public static class TokenResponseExtensions
    {
        /// <summary>
        /// The empty start value differs from any non-empty access token, so the first call always
        /// parses.
        /// </summary>
        private static string _accessTokenCache = string.Empty;
        private static JObject jObject = null;

        public static string GetUsername(this TokenResponse token)
        {
            return GetTokenValue<string>(token, "sub");
        }

        public static string GetNgrxSessionToken(this TokenResponse token)
        {
            return GetTokenValue<string>(token, "ngrxSessionToken");
        }

        public static string GetHelplineNumber(this TokenResponse token)
        {
            return GetTokenValue<string>(token, "ngrxHelpLineNumber");
        }

        public static string GetHelplineHours(this TokenResponse token)
        {
            return GetTokenValue<string>(token, "ngrxHelpLineHours");
        }

        public static bool IsExpired(this TokenResponse token)
        {
            LoadTokenCache(token);

            var validTo = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);  
            // "exp" is read as seconds since the Unix epoch; for example, 3600 gives one hour
            // after the epoch.
            var expiration = jObject.Value<double>("exp");
            validTo = validTo.AddSeconds(expiration);

            return validTo < System.DateTime.UtcNow;
        }

        public static string GetAllJson(this TokenResponse token)
        {
            LoadTokenCache(token);
            return jObject?.ToString();
        }

        private static T GetTokenValue<T>(TokenResponse token, string key)
        {
            LoadTokenCache(token);

            // A missing claim gives default(T), which is null for the string getters.
            if (jObject.ContainsKey(key))
            {
                return jObject[key].Value<T>();
            }
            return default(T);
        }
        
        private static void LoadTokenCache(TokenResponse token)
        {
            // The comparison is by token text, so an identical token string reuses the parsed
            // object.
            if (_accessTokenCache != token.access_token)
            {
                _accessTokenCache = token.access_token;

                //Only handle access tokens (sub contains the username)
                var claims = _accessTokenCache.Split('.');
                jObject = JObject.Parse(Encoding.UTF8.GetString(Decode(claims[1])));
            }
        }
        
        /// <summary>
        /// Turns base64url into standard base64 by mapping '-' to '+' and '_' to '/', then pads to
        /// a multiple of 4. For example, "eyJ" (length 3) becomes "eyJ=". A remainder of 1 can
        /// never be valid base64, so it throws.
        /// </summary>
        private static byte[] Decode(string input)
        {
            string output = input;
            output = output.Replace('-', '+');
            output = output.Replace('_', '/');
            switch (output.Length % 4)
            {
                case 0: break;
                case 2: output += "=="; break;
                case 3: output += "="; break;
                default: throw new Exception("Illegal base64url string!");
            }

            var converted = Convert.FromBase64String(output);
            return converted;
        }
    }
}
