/*
 * Holds options shared by every claim submission through SubmitAClaimRequestBase: language,
 * spending-account and pending flags, and top-up details.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class ClaimCommonInfo
    {
        public string Language { get; set; }
        public bool PayFromHealthCareSpendingAccount { get; set; }
        public bool PendingClaim { get; set; }
        public HCSATopUpInfo HealthCareSpendingAccountTopUpInfo { get; set; }
    }
}
