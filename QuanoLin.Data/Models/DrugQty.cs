/*
 * Gives the units for a drug quantity as 1 or 2; the default zero matches no member.
 */
namespace QuanoLin.Data.Models
{
    public enum DrugQty
    {
        TAB = 1,
        PKG = 2
    }
}
