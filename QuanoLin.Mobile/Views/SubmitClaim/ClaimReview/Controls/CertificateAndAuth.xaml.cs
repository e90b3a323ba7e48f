/*
 * Code-behind for a Grid-based view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimReview.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CertificateAndAuth : Grid
    {
        public CertificateAndAuth()
        {
            // Builds the elements declared in the paired XAML, so it must run first.
            InitializeComponent();
        }
    }
}
