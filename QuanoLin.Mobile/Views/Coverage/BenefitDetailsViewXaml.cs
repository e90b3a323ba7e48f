/*
 * Supplies a PrinelorContentPage base typed with BenefitDetailsViewResources and
 * BenefitDetailsViewModel, with an empty constructor.
 */
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.ViewResources;

namespace QuanoLin.Mobile.Views.Coverage
{
    public class BenefitDetailsViewXaml : PrinelorContentPage<BenefitDetailsViewResources, BenefitDetailsViewModel>
    {
        public BenefitDetailsViewXaml()
        {
        }
    }
}
