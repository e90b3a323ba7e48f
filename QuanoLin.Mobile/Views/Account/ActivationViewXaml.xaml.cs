/*
 * Declares a page type with no members of its own, relying wholly on its generic base class.
 */
using QuanoLin.Mobile.ViewModels.Account;
using QuanoLin.Mobile.ViewResources.Account;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
	public class ActivationViewXaml : PrinelorContentPage<ActivationViewResources, ActivationViewModel> { }
}
