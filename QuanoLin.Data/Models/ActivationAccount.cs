/*
 * Holds the fields of an account activation form and exposes computed checks on them for
 * validation code to read. Each Is...Empty check treats null and the empty string alike. Every
 * check carries JsonIgnore, so Newtonsoft.Json leaves all of them out and serializes only the
 * eight input strings.
 */
using Newtonsoft.Json;

namespace QuanoLin.Data.Models
{
    public class ActivationAccount
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string Email { get; set; }
        public string ConfirmEmail { get; set; }
        public string SecurityQuestion { get; set; }
        public string SecurityAnswer { get; set; }
        public string TemporaryPassword { get; set; }


        [JsonIgnore]
        public bool IsUsernameEmpty => string.IsNullOrEmpty(Username);
        [JsonIgnore]
        public bool IsPasswordEmpty => string.IsNullOrEmpty(Password);
        [JsonIgnore]
        public bool IsConfirmPasswordEmpty => string.IsNullOrEmpty(ConfirmPassword);
        /// <summary>
        /// Password must be non-null here or Equals throws, so test IsPasswordEmpty first. The
        /// comparison is ordinal and case-sensitive.
        /// </summary>
        [JsonIgnore]
        public bool IsPasswordAndConfirmPasswordEqual => Password.Equals(ConfirmPassword);
        [JsonIgnore]
        public bool IsEmailEmpty => string.IsNullOrEmpty(Email);
        [JsonIgnore]
        public bool IsConfirmEmailEmpty => string.IsNullOrEmpty(ConfirmEmail);
        /// <summary>
        /// Email must be non-null for this call. String.Equals is ordinal and case-sensitive, so
        /// addresses that differ only in letter case count as unequal.
        /// </summary>
        [JsonIgnore]
        public bool IsEmailAndConfirmEmailEqual => Email.Equals(ConfirmEmail);
        [JsonIgnore]
        public bool IsSecurityQuestionEmpty => string.IsNullOrEmpty(SecurityQuestion);
        [JsonIgnore]
        public bool IsSecurityAnswerEmpty => string.IsNullOrEmpty(SecurityAnswer);
        [JsonIgnore]
        public bool IsTemporaryPasswordEmpty => string.IsNullOrEmpty(TemporaryPassword);
    }
}
