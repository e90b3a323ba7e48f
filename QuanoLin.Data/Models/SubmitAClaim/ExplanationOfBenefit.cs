/*
 * Holds a code and message pair that explains a ClaimLines entry.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class ExplanationOfBenefit
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }
}
