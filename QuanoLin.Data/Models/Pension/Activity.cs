/*
 * Holds the current and previous periods; both are created empty, so neither starts null.
 */
namespace QuanoLin.Data.Models.Pension
{
    public class Activity
    {
        public Period Current { get; set; } = new Period();

        public Period Previous { get; set; } = new Period();
    }
}
