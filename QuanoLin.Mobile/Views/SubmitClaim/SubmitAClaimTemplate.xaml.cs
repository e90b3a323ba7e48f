/*
 * A Xamarin.Forms control template whose content is defined in XAML compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitAClaimTemplate : Xamarin.Forms.ControlTemplate
    {
        public SubmitAClaimTemplate()
        {
            // Loads the XAML-defined template content into this instance.
            InitializeComponent();
        }
    }
}
