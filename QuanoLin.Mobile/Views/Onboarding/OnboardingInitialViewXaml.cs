/*
 * Declares an onboarding page that passes its resources type and view model type as generic
 * arguments to its base page.
 */
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Onboarding
{
	public class OnboardingInitialViewXaml : PrinelorContentPage<OnboardingInitialViewResources, OnboardingInitialViewModel>
	{
		/// <summary>
		/// The body is empty, so construction does only what the base constructor does.
		/// </summary>
		public OnboardingInitialViewXaml()
		{
		}
	}
}
