using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimLineDetailsView : ClaimLineDetailsViewXaml
	{
    }
}
