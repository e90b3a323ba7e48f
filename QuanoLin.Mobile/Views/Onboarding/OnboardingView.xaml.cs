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

#if LEFT_OUT_COPY // a fuller copy of this class is built (README: files left out)
    public abstract class OnboardingViewXaml
        : BasePageXaml<ViewModels.OnboardingViewModel>
    {

    }
#endif
}
