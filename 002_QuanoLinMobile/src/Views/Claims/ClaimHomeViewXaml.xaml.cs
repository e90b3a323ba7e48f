using QuanoLin.Data.Models.Claims.Enums;
using QuanoLin.Mobile.Events;
using QuanoLin.Mobile.Models.Events;
using QuanoLin.Mobile.ViewModels.Claims;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Pages.Claims;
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
