/*
 * Holds referral date, name and type, all stored as text, including the date.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class ReferralOnFileParam
    {
        public string ReferralDate { get; set; }
        public string ReferralName { get; set; }
        public string ReferralType { get; set; }
    }
}
