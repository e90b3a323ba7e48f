/*
 * Declares a page whose behavior comes entirely from PrinelorContentPage, typed with the benefit
 * card resources and view model.
 */
using QuanoLin.Mobile.ViewModels.Resources;
using QuanoLin.Mobile.ViewResources;

namespace QuanoLin.Mobile.Views.Resources
{
    public class BenefitCardViewXaml : PrinelorContentPage<BenefitCardViewResources, BenefitCardViewModel>
    {
        /// <summary>
        /// Adds no setup of its own; only the implicit base constructor runs.
        /// </summary>
        public BenefitCardViewXaml()
        {
        }
    }
}
