/*
 * Drug submission that adds a pharmacy name, clinic information and drug lines to the base fields;
 * the line list starts empty.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class SubmitDrugClaim : SubmitAClaimRequestBase
    {
        public string PharmacyName { get; set; }
        public ClinicInformationDrug ClinicInformationDrug { get; set; }
        public List<DrugClaimLine> DrugClaimLines { get; set; } = new List<DrugClaimLine>();
    }
}
