/*
 * Code-behind for a ContentView marked for XAML compilation, whose constructor only loads its
 * markup through InitializeComponent.
 */
using SymeFen.Mobile.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomeControl : ContentView
    {
        public WelcomeControl()
        {
            InitializeComponent();
        }
    }
}
