/*
 * Holds a contribution amount and hours, both doubles that default to zero.
 */
namespace QuanoLin.Data.Models.Pension
{
    public class Contribution
    {
        public double Amount { get; set; }

        public double Hours { get; set; }
    }
}
