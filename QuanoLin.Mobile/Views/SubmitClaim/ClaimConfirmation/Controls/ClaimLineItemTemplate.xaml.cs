/*
 * Code-behind for a reusable Xamarin.Forms view whose layout comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;

using Xamarin.Forms.Xaml;


namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimLineItemTemplate : ContentView
    {
        public ClaimLineItemTemplate()
        {
            // Builds the XAML-declared children, so run it before touching any of them.
            InitializeComponent();
        }
               
    }
}
