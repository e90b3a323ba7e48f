/*
 * Holds a flat record of integer identifiers with a start and an end period date. The dollar and
 * unit maximum entries in the benefit models each embed one of these as their
 * AccumClaimParameters.
 */
using System;

namespace QuanoLin.Data.Models
{
    public class AccumClaim
    {
        public int AccumInd { get; set; }
        public int AccumMethod { get; set; }
        public int BenefitId { get; set; }
        public int CertifificateId { get; set; }
        public int ClaimCount { get; set; }
        public int ConditionId { get; set; }
        public DateTime StartPeriodDate { get; set; }
        public int DependentId { get; set; }
        public int RuleId { get; set; }
        public int SubRuleId { get; set; }
        public DateTime EndPeriodDate { get; set; }
        public int EventId { get; set; }
    }
}
