/*
 * Declares the claims home page as the generic page base closed over its resource and view-model
 * types.
 */
using QuanoLin.Mobile.ViewModels.Claims;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims
{
    public class ClaimHomeViewXaml : PrinelorContentPage<ClaimsHomeViewResources, ClaimsHomeViewModel>
    {
        public ClaimHomeViewXaml()
        {
        }
    }
}
