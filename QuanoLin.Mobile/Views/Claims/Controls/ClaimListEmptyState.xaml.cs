/*
 * Code-behind for the claim list's empty-state view, whose XAML is compiled ahead; the constructor
 * only loads it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimListEmptyState : ContentView
    {
        public ClaimListEmptyState()
        {
            InitializeComponent();
        }
    }
}
