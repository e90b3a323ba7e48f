/*
 * Holds one page of top-up Claim rows. It also carries the past and current benefit periods, page
 * counters, HCSARiskMethod text and the filters that were applied.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class HealthCareSpendingAccountTopupClaims
    {
        public BenefitPeriod PastYearPeriod { get; set; }
        public BenefitPeriod CurrentYearPeriod { get; set; }
        public int PageNumber { get; set; }
        public int TotalPages { get; set; }
        public List<Claim> ClaimList { get; set; }
        public string HCSARiskMethod { get; set; }
        public FilterCriteria FilterCriteria { get; set; }
    }
}
