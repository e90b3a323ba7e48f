/*
 * Grid subclass whose children come from companion XAML, compiled at build time.
 */
#pragma warning disable RCS1213 // Remove unused member declaration.

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimReview.Controls
{
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpenseSection : Grid
	{
		public ExpenseSection()
		{
			// Loads the XAML-declared layout; without this call the grid stays empty.
			this.InitializeComponent();
		}
	}
}
