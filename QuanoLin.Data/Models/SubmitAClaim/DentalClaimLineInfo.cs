/*
 * Holds the procedure details for one dental line; fees are decimals, while ToothCode and
 * ToothSurface are free text.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class DentalClaimLineInfo
    {
        public decimal LaboratoryFees { get; set; }
        public string ProcedureCode { get; set; }
        public decimal ProcedureFees { get; set; }
        public string ToothCode { get; set; }
        public string ToothSurface { get; set; }
        public decimal TotalCharges { get; set; }
    }
}
