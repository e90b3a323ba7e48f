/*
 * Code-behind for a Xamarin.Forms page that builds its XAML, hands the footer grid to its base
 * class and turns list row taps into the view model's claim-selected command.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using QuanoLin.Mobile.Views.SubmitClaim.Hcsa.Controls;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarryForwardBalanceView : CarryForwardBalanceViewXaml
    {
        public CarryForwardBalanceView()
        {
            InitializeComponent();
            InitializeInternal(true, false);
        }

        internal override Grid Footer => footer;

        void ClaimsList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises ItemSelected again with a null item, so this
            // return stops that second call from running the command.
            if(e.SelectedItem == null)
            {
              return;
            }

            ((ListView)sender).SelectedItem = null;
            ViewModel.ClaimSelectedTappedCommand.Execute(e.SelectedItem);
        }
    }
}
