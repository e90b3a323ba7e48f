/*
 * Handles taps in a list by storing the tapped item on the view model as the selected service
 * type, then clearing the list's selection so the same row can be tapped again.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceTypeSelectionView : ServiceTypeSelectionViewXaml
    {
        public ServiceTypeSelectionView()
        {
            InitializeComponent();
            InitializeInternal(false, false);
        }
        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this event again with null, and this check makes
            // that second call do nothing.
            if (e.SelectedItem != null)
            {
                ViewModel.SelectedServiceType = (BenefitCategoryObservable)e.SelectedItem;
                ((ListView)sender).SelectedItem = null;
            }
        }
    }
}
