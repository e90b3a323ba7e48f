/*
 * Account profile that also carries change-request fields such as the current, new and
 * confirmation passwords and a security answer. It is posted whole to the profile update endpoint
 * and cached in application state.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models
{
    public class UserProfile
    {
        public string Username { get; set; }
        public string CertificateNumber { get; set; }
        public string Email { get; set; }
        public string ConfirmEmail { get; set; }
        public string CurrentPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmNewPassword { get; set; }
        public string SecurityQuestion { get; set; }
        public string SecurityAnswer { get; set; }
        public List<string> SecurityQuestions { get; set; }
    }
}
