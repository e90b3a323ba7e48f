/*
 * Identifies one claim line by ClaimId and ClaimLineId, with its unpaid and coordination amounts.
 * Under ClaimTypeOp, both health-care names map to 14.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class SubmitHealthCareSpendingAccountClaim
    {
        public int ClaimId {get;set;}
        public int ClaimLineId {get;set;}
        public ClaimTypeOp ClaimType { get; set; }
        public decimal UnpaidAmount { get; set; }
        public decimal CoordinationOfBenefitsAmount { get; set; }
    }
}
