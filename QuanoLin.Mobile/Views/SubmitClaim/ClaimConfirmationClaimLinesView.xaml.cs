/*
 * Lists claim lines for claim confirmation. The constructor builds the page, enables the iOS safe
 * area and passes the given items to the view model, and row taps run the view model's tap
 * command.
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimConfirmationClaimLinesView : ClaimConfirmationClaimLinesViewXaml
    {
        public ClaimConfirmationClaimLinesView(List<ClaimLines> items)
        {
            this.InitializeComponent();
            this.InitializeInternal(false, false);
            On<iOS>().SetUseSafeArea(true);
            ViewModel.SetClaimLineItems(items);
        }

        private void ClaimsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            // After the command runs, the selection is cleared so the row does not stay
            // highlighted and can be tapped again.
            ViewModel.ClaimLineItemTappedCommand.Execute(e.Item);
            (sender as ListView).SelectedItem = null;
        }
    }
}
