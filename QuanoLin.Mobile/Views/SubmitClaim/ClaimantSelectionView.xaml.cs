/*
 * Claimant picker page: after XAML and base setup, each tapped list item goes to the view model as
 * SelectedDependent. The list's selection is then cleared, so the same row can be tapped again.
 */
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimantSelectionView : ClaimantSelectionViewXaml
    {
        public ClaimantSelectionView()
        {
            InitializeComponent();
            InitializeInternal(false, false);
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises ItemSelected a second time with a null item, and
            // this check makes that call do nothing.
            if (e.SelectedItem != null)
            {
                ((ListView)sender).SelectedItem = null;
                ViewModel.SelectedDependent = (DependentObservable)e.SelectedItem;
            }
        }
    }
}
