/*
 * Clinic picker page: after setup, it turns on adding a practitioner in the view model. Each
 * tapped list item then goes to the view model as SelectedClinic, and the list selection is
 * cleared so a row can be picked again.
 */
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClinicSelectionView : ClinicSelectionViewXaml
    {
        public ClinicSelectionView()
        {
            InitializeComponent();
            InitializeInternal(false, false);

            ViewModel.SetAllowAddPractitioner(true);
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting the selection to null below fires this handler again, and this check ignores
            // that second call.
            if (e.SelectedItem != null)
            {
                ((ListView)sender).SelectedItem = null;
                ViewModel.SelectedClinic = (ClinicObservable)e.SelectedItem;
            }
        }
    }
}
