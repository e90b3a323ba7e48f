/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class MemberSummaryView : ContentView
    {
        public MemberSummaryView()
        {
            // Loads the XAML-defined children; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
