/*
 * Code-behind for a XAML-compiled page whose constructor only loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuiltBy : ContentPage
    {
        public BuiltBy()
        {
            InitializeComponent();
        }
    }
}
