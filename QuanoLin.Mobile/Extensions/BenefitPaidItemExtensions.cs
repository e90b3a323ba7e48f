/*
 * Gives a benefit payment item an image and a color by passing its BenefitCommonName to other
 * extension methods, so both depend only on that name.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using Xamarin.Forms;

namespace QuanoLin
{
    public static class BenefitPaidItemExtensions
    {
        public static string GetImageForItem(this BenefitPaidItem item)
        {
            return item.BenefitCommonName.GetImageForBenefitName();
        }

        public static Color GetColorForItem(this BenefitPaidItem item)
        {
            return item.BenefitCommonName.GetColorForItem();
        }        
    }
}
