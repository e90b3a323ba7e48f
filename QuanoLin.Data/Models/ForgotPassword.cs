namespace QuanoLin.Data.Models
{
    /// <summary>
    /// No validation attributes, so callers must check for empty Username, Question and Answer
    /// themselves.
    /// </summary>
    public class ForgotPassword
    {
        #region Properties
        /// <summary>
        /// Gets and sets the unique Username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets and sets the unique user's Questions
        /// </summary>
        public string Question { get; set; }

        /// <summary>
        /// Gets and sets the Answer to the unique user's Question
        /// </summary>
        public string Answer { get; set; }
        #endregion
        
    }
}
