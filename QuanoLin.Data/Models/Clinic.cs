/*
 * Extends Practitioners with two street-address lines for a clinic.
 */
using QuanoLin.Data.Models.SubmitAClaim;

namespace QuanoLin.Data.Models
{
    public class Clinic : Practitioners
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
    }
}
