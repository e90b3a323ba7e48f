/*
 * Holds claim type codes; both health-care members share the value 14, so they compare equal.
 */
namespace QuanoLin.Data.Models
{
    public enum ClaimTypeOp
    {
        Dental = 1,
        Drug = 2,
        SupplementaryHealthCare = 14,
        ExtendedHealthCare = 14
    }
}
