/*
 * Describes one drug claim line, shaped like DentalClaimLine but carrying DrugClaimLineInfo.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class DrugClaimLine
    {
        public int ClaimLineId { get; set; }
        public string ServiceDate { get; set; }
        public DrugClaimLineInfo DrugInfo { get; set; }
        public COBField COBField { get; set; }
    }
}
