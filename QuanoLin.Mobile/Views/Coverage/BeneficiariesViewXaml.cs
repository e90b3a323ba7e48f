/*
 * Closes PrinelorContentPage over the beneficiaries resources and view model types as one
 * non-generic page class.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.Views.Coverage
{
    public class BeneficiariesViewXaml : PrinelorContentPage<BeneficiariesViewResources, BeneficiariesViewModel> {}
}
