/*
 * Code-behind for a clinic search page: the phone entry's return key moves focus to the postal
 * entry, whose return key runs the view model's search, and a tapped list row becomes the view
 * model's selected clinic.
 */
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PractitionerSelectionView : PractitionerSelectionViewXaml
    {
        public PractitionerSelectionView(bool allowAddPractitioner)
        {
            InitializeComponent();
            InitializeInternal(false, false);

            ViewModel.SetAllowAddPractitioner(allowAddPractitioner);

            phone.ReturnCommand = new Command(() => postal.Focus());
            postal.ReturnCommand = ViewModel.SearchTappedCommand;
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem raises ItemSelected again with null, so this check skips that
            // event; clearing also lets the same row be tapped again.
            if (e.SelectedItem != null)
            {
                ((ListView)sender).SelectedItem = null;
                ViewModel.SelectedClinic = (ClinicObservable)e.SelectedItem;
            }
        }
    }
}
