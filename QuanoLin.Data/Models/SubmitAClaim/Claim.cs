/*
 * Describes one row of the ClaimList in HealthCareSpendingAccountTopupClaims. The row is
 * identified by ClaimId and ClaimLineId and carries its status, type, patient, service date,
 * unpaid amount and benefit period id.
 */
using System;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class Claim
    {
        public string ClaimCode { get; set; }
        public int ClaimId { get; set; }
        public int ClaimLineId { get; set; }
        public string ClaimLineStatus { get; set; }
        public string ClaimType { get; set; }
        public string ClaimTypeEnglishName { get; set; }
        public string PatientId { get; set; }
        public string PatientName { get; set; }
        public DateTime ServiceDate { get; set; }
        public decimal UnpaidAmount { get; set; }
        public int BenefitPeriodId { get; set; }
 
    }
}
