/*
 * Holds the member and benefit filter lists; the constructor creates both empty, so they are never
 * null unless reassigned.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class FilterCriteria
    {
        public FilterCriteria()
        {
            Members = new List<string>();
            Benefits = new List<string>();
        }
        public List<string> Members { get; set; }
        public List<string> Benefits { get; set; }
    }
}
