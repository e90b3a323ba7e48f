/*
 * Each tap handled by Text_Tapped flips IsChecked on the XAML element named check, so two taps
 * return it to its starting state.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Expenses.Dental
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToothSurfaceView : ContentView
    {
        public ToothSurfaceView()
        {
            InitializeComponent();
        }

        private void Text_Tapped(object sender, EventArgs e)
        {
            check.IsChecked = !check.IsChecked;
        }
    }
}
