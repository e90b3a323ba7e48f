/*
 * Code-behind whose constructor builds the compiled XAML layout, then runs the base type's
 * InitializeInternal setup with both flags false.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DentalAccidentView : DentalAccidentViewXaml
    {
        public DentalAccidentView()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the elements created from the XAML already exist.
            InitializeInternal(false, false);
        }
    }
}
