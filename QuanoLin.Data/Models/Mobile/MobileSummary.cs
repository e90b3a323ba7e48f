/*
 * Bundles what one mobile summary response carries: member summary, user profile, claim filters,
 * claims, grouped claims, benefit spending and benefit types. No property has a default value, so
 * each one starts null.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.Mobile
{
    public class MobileSummary
    {
        public MemberSummary MemberSummary { get; set; }

        public UserProfile UserProfile { get; set; }

        public ClaimsFilterCriteria FilterDetails { get; set; }

        public Claims Claims { get; set; }
        
        public ClaimsSummary ClaimsSummary { get; set; }

        public BenefitPaidSummary BenefitSpendSummary { get; set; }

        public List<BenefitType> BenefitTypes { get; set; }
    }
}
