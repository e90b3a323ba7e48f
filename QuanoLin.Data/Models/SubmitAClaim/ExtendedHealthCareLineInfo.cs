/*
 * Holds the details for a health-care line: amount paid, referral data and service code.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class ExtendedHealthCareLineInfo
    {
        public decimal AmountPaid { get; set; }
        public ReferralOnFileParam ReferralOnFile { get; set; }
        public string ServiceCode { get; set; }
    }
}
