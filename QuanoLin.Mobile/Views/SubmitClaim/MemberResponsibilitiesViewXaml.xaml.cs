/*
 * A non-generic base class ties this page to its resources and view-model types through
 * PrinelorContentPage, so the XAML partial can name it.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MemberResponsibilitiesView : MemberResponsibilitiesViewXaml
	{
	}

	public class MemberResponsibilitiesViewXaml : PrinelorContentPage<MemberResponsibilitiesViewResources, MemberResponsibilitiesViewModel>
	{
	}
}
