/*
 * Describes one dental claim line: its id, ServiceDate as text, procedure details and COBField.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class DentalClaimLine
    {
        public int ClaimLineId { get; set; }
        public string ServiceDate { get; set; }
        public DentalClaimLineInfo DentalInfo { get; set; }
        public COBField COBField { get; set; }
    }
}
