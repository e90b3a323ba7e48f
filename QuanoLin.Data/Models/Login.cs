namespace QuanoLin.Data.Models
{
    /// <summary>
    /// Sign-in uses Email, whereas ForgotPassword uses Username.
    /// </summary>
    public class Login
    {
        #region Properties
        /// <summary>
        /// Gets and sets the user's email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets and sets the user's password
        /// </summary>
        public string Password { get; set; }
        #endregion

    }
}
