/*
 * Code-behind for a XAML view whose constructor only loads its compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsHistoryItemTemplate : ContentView
    {
        public ClaimsHistoryItemTemplate()
        {
            // Builds the child elements declared in XAML; skipping it leaves the view empty.
            InitializeComponent();
        }
    }
}
