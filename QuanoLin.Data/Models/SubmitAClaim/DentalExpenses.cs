/*
 * Holds dental expense attributes; LabAllowed is stored as text, not as a boolean.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class DentalExpenses
    {
        public string TreatmentSite { get; set; }
        public int NumSurfaces { get; set; }
        public string LabAllowed { get; set; }
    }
}
