using SymeFen.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Onboarding
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingView
    {
        public OnboardingView(bool showGetStartedButton = true)
        {
            InitializeComponent();
            InitializeInternal();

            ViewModel.ShowGetStartedButton = showGetStartedButton;
        }
    }

    public abstract class OnboardingViewXaml
        : BasePageXaml<ViewModels.OnboardingViewModel>
    {

    }
}
