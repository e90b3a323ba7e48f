/*
 * Builds an onboarding page whose XAML is compiled at build time, loading its components before
 * calling the base InitializeInternal with both flags false.
 */
using QuanoLin.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Onboarding
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingInitialView : OnboardingInitialViewXaml
    {
        public OnboardingInitialView()
        {
            InitializeComponent();
            InitializeInternal(false, false);
        }
    }
}
