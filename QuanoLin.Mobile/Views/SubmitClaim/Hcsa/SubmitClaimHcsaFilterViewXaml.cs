/*
 * Defines a page whose behavior comes entirely from its generic base, which is given the filter
 * resources and view-model types.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
    public class SubmitClaimHcsaFilterViewXaml : PrinelorContentPage<SubmitClaimHcsaFilterViewResources, SubmitClaimHcsaFilterViewModel>
    {
        public SubmitClaimHcsaFilterViewXaml()
        {
        }
    }
}
