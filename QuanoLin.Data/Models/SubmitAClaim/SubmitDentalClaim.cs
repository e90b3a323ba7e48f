/*
 * Dental submission that adds PayTo, clinic information and dental lines to the base fields; the
 * line list starts empty.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class SubmitDentalClaim : SubmitAClaimRequestBase
    {
        public string PayTo { get; set; }
        public ClinicInformationDental ClinicInformationDental { get; set; }
        public List<DentalClaimLine> DentalClaimLines { get; set; } = new List<DentalClaimLine>();
    }
}
