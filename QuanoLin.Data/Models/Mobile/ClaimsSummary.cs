/*
 * Groups claim items into pending, approved, rejected and reversed lists; each list stays null
 * until it is assigned.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.Mobile
{
    public class ClaimsSummary
    {
        public List<ClaimItem> PendingClaims { get; set; }

        public List<ClaimItem> ApprovedClaims { get; set; }

        public List<ClaimItem> RejectedClaims { get; set; }

        public List<ClaimItem> ReversedClaims { get; set; }
    }
}
