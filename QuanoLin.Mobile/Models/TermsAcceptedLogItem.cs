/*
 * Record of a terms acceptance that converts implicitly to and from its JSON text, so it can be
 * stored as a string. DateAccepted defaults to the UTC time the object is created.
 */
using System;
using Newtonsoft.Json;

namespace QuanoLin.Mobile.Models
{
    public class TermsAcceptedLogItem
    {
        public string Username { get; set; }
        public string AppVersionAccepted { get; set; }
        public string SignedInUsername { get; set; }
        public DateTimeOffset DateAccepted { get; set; } = DateTimeOffset.UtcNow;

        public static implicit operator string(TermsAcceptedLogItem item)
        {
            return JsonConvert.SerializeObject(item);
        }

        public static implicit operator TermsAcceptedLogItem(string jsonData)
        {
            // Null or empty text gives null rather than reaching the deserializer; malformed JSON
            // still throws.
            return !string.IsNullOrEmpty(jsonData)
                       ? JsonConvert.DeserializeObject<TermsAcceptedLogItem>(jsonData)
                       : default(TermsAcceptedLogItem);
        }
    }
}
