/*
 * Holds a member id with a list of integer claim ids; the list starts null.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class RequestClaimEmail
    {
        public string MemberId { get; set; }

        public List<int> ClaimIds { get; set; }

    }
}
