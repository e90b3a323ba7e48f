/*
 * Closes the generic base page over the claim details resources and view model, adding no
 * behaviour of its own.
 */
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.Views.Claims
{
    public class ClaimDetailsViewXaml : PrinelorContentPage<ClaimDetailsViewResources, ClaimDetailsViewModel>
    {
        public ClaimDetailsViewXaml()
        {
        }
    }
}
