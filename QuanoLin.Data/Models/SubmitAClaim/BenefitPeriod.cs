/*
 * Holds one benefit period's date range, available funds and id; Claim rows carry a matching
 * BenefitPeriodId field.
 */
using System;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class BenefitPeriod
    {
        public DateTime BenefitPeriodStart { get; set; }
        public DateTime BenefitPeriodEnd { get; set; }
        public decimal BenefitPeriodFunds { get; set; }
        public int BenefitPeriodId { get; set; }
    }
}
