/*
 * Holds the per-line outcome returned in SubmitAClaimConfirmation.ClaimLines. It gives the
 * submitted, eligible and paid amounts, broken down into co-pay, deductible, dependent share,
 * coordination and spending-account portions, plus the status, service code and description.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class ClaimLines
    {
        public decimal CoordinationOfBenefitAmount { get; set; }
        public int ClaimLineId { get; set; }
        public decimal DependentAmount { get; set; }
        public decimal DependentPercentage { get; set; }
        public decimal CoPayAmount { get; set; }
        public decimal DeductibleAmount { get; set; }
        public decimal EligibleAmount { get; set; }
        public decimal PaidHCSAAmount { get; set; }
        public decimal PlanPaid { get; set; }
        public string ServiceCode { get; set; }
        public string Status { get; set; }
        public decimal SubmitAmount { get; set; }
        public decimal TotalPaid { get; set; }
        public string ServiceCodeDescription { get; set; }
        /// <summary>
        /// Starts as an empty list, so code can add explanations without a null check.
        /// </summary>
        public List<ExplanationOfBenefit> ExplanationOfBenefits { get; set; } = new List<ExplanationOfBenefit>();
    }
}
