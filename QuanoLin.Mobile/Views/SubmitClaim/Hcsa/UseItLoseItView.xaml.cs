/*
 * Code-behind for a claims list page that hands each tapped row to the view model's command and
 * clears the highlight.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core.Interfaces;
using SymeFen.Mobile.Core.Messages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UseItLoseItView : UseItLoseItViewXaml
    {
        public UseItLoseItView ()
		{
			InitializeComponent ();
            InitializeInternal(true, false);
        }
        
        internal override Grid Footer => footer;

        void ClaimsList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below fires this handler again with null, which this check
            // ignores; clearing also lets the same row be tapped twice.
            if (e.SelectedItem != null)
            {
                ((ListView)sender).SelectedItem = null;
                ViewModel.ClaimSelectedTappedCommand.Execute(e.SelectedItem);
            }
        }
    }
}
