/*
 * Holds one annual statement entry; Year is stored as text, not as a number.
 */
namespace QuanoLin.Data.Models.Pension
{
    public class AnnualStatement
    {
        public string File { get; set; }

        public string Year { get; set; }

        public string Url { get; set; }
    }
}
