/*
 * Summarises a submitted claim: code, id, status and reason, the submitted, eligible and paid
 * totals, the spending-account portion, the session, and per-line ClaimLines details. ClaimId is a
 * string here, unlike the int in Claim.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class SubmitAClaimConfirmation
    {
        public string ClaimCode { get; set; }
        /// <summary>
        /// Read-only alias of ClaimCode, so the two always match; set ClaimCode to change it.
        /// </summary>
        public string ReferenceNumber
        {
            get
            {
                return ClaimCode;
            }
        }  
        public string ClaimId { get; set; }
        public string ClaimStatus { get; set; }
        public decimal EligibleAmount { get; set; }
        public List<ClaimLines> ClaimLines { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal PaidByHCSA { get; set; }
        public string SessionId { get; set; }
        public string StatusRsn { get; set; }
        public decimal SubmittedAmount { get; set; }
    }
}
