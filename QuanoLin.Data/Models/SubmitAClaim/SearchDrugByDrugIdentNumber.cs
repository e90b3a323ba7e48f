/*
 * Carries a single Name string.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class SearchDrugByDrugIdentNumber
    {
        public string Name { get; set; }
    }
}
