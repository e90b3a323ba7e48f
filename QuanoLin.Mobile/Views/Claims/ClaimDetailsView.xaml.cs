/*
 * Displays a claim from either a claim item or a claim detail; each constructor runs XAML and
 * internal setup before passing its object to the view model, and tapped claim lines are sent to
 * the view model's command.
 */
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimDetailsView : ClaimDetailsViewXaml
    {
        public ClaimDetailsView (ClaimItemObservable claim)
		{
			InitializeComponent ();
			InitializeInternal ();

            ViewModel.SetClaimItem(claim);
		}

        public ClaimDetailsView(ClaimDetailObservable detail)
        {
            InitializeComponent();
            InitializeInternal();

            ViewModel.SetClaimDetail(detail);
        }

        void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            if (claimlineList.SelectedItem != null)
            {
                ViewModel.ClaimLineTappedCommand.Execute(claimlineList.SelectedItem);
                // Clearing the selection after the command runs removes the row highlight.
                claimlineList.SelectedItem = null;
            }
        }
    }
}
