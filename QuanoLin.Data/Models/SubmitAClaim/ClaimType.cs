/*
 * Claim kinds where BenefitClaim and NonCan alias NewClaim, so all three compare equal.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public enum ClaimType
    {
        NewClaim,
        HcsaClaim,
        BenefitClaim = NewClaim,
        NonCan = NewClaim
    }
}
