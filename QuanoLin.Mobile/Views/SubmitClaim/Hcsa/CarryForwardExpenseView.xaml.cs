/*
 * Code-behind for a page that hands its XAML footer grid to the base view and forwards each tapped
 * claim to the view model's command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using SymeFen.Mobile.Controls;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarryForwardExpenseView : CarryForwardExpenseViewXaml
    {
        public CarryForwardExpenseView()
        {
            InitializeComponent();
            this.InitializeInternal(true, false);
        }

        internal override Grid Footer
        {
            get
            {
                // footer comes from the XAML and stays null until InitializeComponent runs.
                return footer;
            }
        }

        private void ClaimsList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem raises this event again with a null item, which this check
            // skips; the clearing also lets the same claim be tapped again.
            if (e.SelectedItem != null)
            {
                ((ListView)sender).SelectedItem = null;
                (ViewModel.ClaimSelectedTappedCommand).Execute(e.SelectedItem);
            }
        }
    }
}
