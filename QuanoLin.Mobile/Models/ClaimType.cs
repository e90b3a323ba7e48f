/*
 * Two kinds of claim: NewClaim and HcsaClaim.
 */
namespace QuanoLin.Mobile.Models
{
    public enum ClaimType
    {
        NewClaim,
        HcsaClaim
    }
}
