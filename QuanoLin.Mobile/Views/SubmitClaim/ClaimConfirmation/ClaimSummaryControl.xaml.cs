/*
 * A Grid-derived view whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimSummaryControl : Grid
    {
        public ClaimSummaryControl()
        {
            // Builds the children declared in XAML; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
