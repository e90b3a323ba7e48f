/*
 * Code-behind for a ContentView that holds only a constructor; its content and bindings all come
 * from the compiled XAML.
 */
using SymeFen.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuanoLin.Mobile.ViewResources.Account;
using QuanoLin.Mobile.ViewModels.Account;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.Views.Account.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConditionsOfUseControl : ContentView
    {
        public ConditionsOfUseControl()
        {
            // Must run before any element named in the XAML is used, because this call assigns
            // those fields.
            InitializeComponent();
        }
    }
}
