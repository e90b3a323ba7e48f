/*
 * Container with one slot per claim kind: a list of spending-account claims plus single dental,
 * drug and health-care claims. Slots that are not used stay null.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class SubmitAClaimRequest
    {
        public List<SubmitHealthCareSpendingAccountClaim> HCSAParameters { get; set; }
        public SubmitDentalClaim DentalParameters { get; set; }
        public SubmitDrugClaim DrugParameters { get; set; }
        public SubmitExtendedHealthCareClaim EHCParameters { get; set; }
    }
}
