/*
 * Home page that builds its XAML with the navigation-bar back arrow hidden, and on Android asks
 * the chart to relayout its label each time the page appears.
 */
using QuanoLin.Mobile.ViewModels;
using SymeFen.Mobile.Core;
using Refractored.XamForms.PullToRefresh;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeView : HomeViewXaml
    {
        public HomeView()
        {
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
            InitializeInternal(false, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.Android)
            {
                // Runs on every appearance, not just the first, and only on Android.
                chart.HackToRelayoutLabel();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false lets Xamarin.Forms carry out its default back handling.
            return false;
        }
    }
}
