/*
 * Holds COBAmount and OriginalTo, shared by dental, drug and health-care claim lines.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class COBField
    {
        public decimal COBAmount { get; set; }
        public string OriginalTo { get; set; }
    }
}
