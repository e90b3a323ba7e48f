/*
 * Code-behind for a page listing claim confirmation lines. The constructor builds the XAML, runs
 * internal setup, keeps content inside the iOS safe area and passes the supplied items to the view
 * model. Tapping a row sends that item to the view model's command and then clears the list
 * selection.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewModels.SubmitClaim.ClaimConfirmation;
using SymeFen.Mobile.Core;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HcsaConfirmationLinesView : HcsaConfirmationLinesViewXaml
    {
        public HcsaConfirmationLinesView(BatchableObservableCollection<SubmitAClaimConfirmationObservable> items)
        {
            InitializeComponent();

            InitializeInternal();

            On<iOS>().SetUseSafeArea(true);

            ViewModel.SetConfirmationItems(items);
        }

        private void ClaimsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item != null)
            {
                // Clearing SelectedItem afterwards keeps the row from staying highlighted, so the
                // same row can be tapped again.
                ViewModel.ClaimConfirmationItemTappedCommand.Execute(e.Item);

                (sender as ListView).SelectedItem=null;
            }
        }
    }
}
