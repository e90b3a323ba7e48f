/*
 * Hands the tapped benefit type from the list to the view model's SelectedBenefit, then clears the
 * list's selection so the same row can be tapped again.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BenefitTypeSelectionView : BenefitTypeSelectionViewXaml
    {
        public BenefitTypeSelectionView()
        {
            InitializeComponent();
            InitializeInternal(false, false);
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises this event again with a null item, and this
            // return ends that second call.
            if (e.SelectedItem == null) return;

            ViewModel.SelectedBenefit = (Models.BenefitTypeObservable) e.SelectedItem;
            ((ListView) sender).SelectedItem = null;
        }
    }
}
