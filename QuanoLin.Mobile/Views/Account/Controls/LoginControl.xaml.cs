/*
 * Login view that chains Return-key focus from username to password to check, and can move
 * contactUs into grid column 1.
 */
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginControl : ContentView
    {

        public LoginControl()
        {
            InitializeComponent();
            // Wired after InitializeComponent, which creates the named entries these commands use.
            usernameEntry.ReturnCommand = new Command(() => passwordEntry.Focus());
            passwordEntry.ReturnCommand = new Command(() => check.Focus());
        }

  
        public void RenderForNoFrench()
        {
            Grid.SetColumn(contactUs, 1);
        }
    }
}
