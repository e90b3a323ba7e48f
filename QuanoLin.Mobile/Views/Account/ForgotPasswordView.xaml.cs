/*
 * Code-behind for a compiled XAML view; its constructor builds the markup, then runs the base
 * class setup.
 */
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordView : ForgotPasswordViewXaml
    {
        public ForgotPasswordView()
        {
            InitializeComponent();
            InitializeInternal(listenPropertyChanged: false, useLightWindowColor: false);
        }
    }
}
