/*
 * Describes a Person named as a beneficiary, with a relationship and a double Split share.
 */
namespace QuanoLin.Data.Models.Pension
{
    public class Beneficiary : Person
    {
        public string Relationship { get; set; }

        public double Split { get; set; }
    }
}
