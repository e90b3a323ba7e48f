/*
 * Code-behind of a XAML content view; the constructor only loads its XAML, which is compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrControl : ContentView
    {
        public OrControl()
        {
            InitializeComponent();
        }
    }
}
