/*
 * Declares a page that passes its resource and view model types to a generic base page, adding no
 * behavior of its own.
 */
using QuanoLin.Mobile.ViewModels.Claims;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims
{
    public class ClaimHomeFilterViewXaml : PrinelorContentPage<ClaimsHomeFilterViewResources, ClaimsHomeFilterViewModel>
	{
		/// <summary>
		/// With an empty body, construction does only what the base page's parameterless
		/// constructor does.
		/// </summary>
		public ClaimHomeFilterViewXaml()
		{
		}
    }   


}
