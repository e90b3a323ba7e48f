/*
 * Holds a claim number and its line ids, stored as strings, for a top-up.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class HCSATopUpInfo
    {
        public string ClaimNumber { get; set; }
        public string[] ClaimLineId { get; set; }
    }
}
