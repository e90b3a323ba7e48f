/*
 * Code-behind for a XAML content view, compiled at build time; the constructor only loads its
 * markup.
 */
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PensionView : ContentView
    {
        public PensionView()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
