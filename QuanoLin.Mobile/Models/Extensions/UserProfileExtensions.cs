/*
 * Builds a new UserProfile by copying each listed property from the source. Any state not named in
 * the initializer is left out of the result.
 */
namespace QuanoLin.Data.Models
{
    public static class UserProfileExtensions
    {
        public static UserProfile Clone(this UserProfile profile)
        {
            // A null profile throws when its first property is read.
            return new UserProfile
            {
                CertificateNumber = profile.CertificateNumber,
                ConfirmEmail = profile.ConfirmEmail,
                ConfirmNewPassword = profile.ConfirmNewPassword,
                CurrentPassword = profile.CurrentPassword,
                Email = profile.Email,
                NewPassword = profile.NewPassword,
                SecurityAnswer = profile.SecurityAnswer,
                SecurityQuestion = profile.SecurityQuestion,
                SecurityQuestions = profile.SecurityQuestions,
                Username = profile.Username
            };
        }
    }
}
