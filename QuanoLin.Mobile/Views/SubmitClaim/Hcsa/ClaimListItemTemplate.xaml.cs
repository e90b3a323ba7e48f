/*
 * Code-behind for a Xamarin.Forms content view whose layout is declared in XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimListItemTemplate : ContentView
    {
        public ClaimListItemTemplate()
        {
            // Builds the elements declared in the paired XAML; skipping this leaves the view
            // empty.
            InitializeComponent();
        }
    }
}
