/*
 * Code-behind for a content view whose XAML layout is compiled at build time and built on
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyClaimsAfterFilter : ContentView
    {
        public EmptyClaimsAfterFilter()
        {
            // Builds the child views declared in the paired XAML; without this call the view shows
            // nothing.
            InitializeComponent();
        }
    }
}
