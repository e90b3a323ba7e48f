/*
 * Builds a compiled-XAML Xamarin.Forms view, loading its markup first so the elements exist before
 * the base-class setup runs with both flags false.
 */
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmissionTypeSelectionView : SubmissionTypeSelectionViewXaml
    {
        public SubmissionTypeSelectionView()
        {
            InitializeComponent();
            InitializeInternal(false, false);
        }
    }
}
