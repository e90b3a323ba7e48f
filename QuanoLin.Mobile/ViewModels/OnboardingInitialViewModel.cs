/*
 * Backs the first onboarding screen, which hides the navigation bar and offers two ways forward:
 * pushing the onboarding guide or going straight to the login view.
 */
using System;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Account;
using QuanoLin.Mobile.Views.Onboarding;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels
{
    public class OnboardingInitialViewModel : ViewModel<OnboardingInitialViewResources>
    {
        public OnboardingInitialViewModel()
        {
            ShowNavigationBar = false;
        }

        Command _ContinueToGuideTappedCommand;
        public Command ContinueToGuideTappedCommand
        {
            get
            {
                // Both commands are created once, log the tap and then push a new page; this one
                // constructs OnboardingView with true.
                return _ContinueToGuideTappedCommand ?? (_ContinueToGuideTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent("ContinueToGuideTappedCommand");
                    await Navigation.PushAsync(new OnboardingView(true));
                }));
            }
        }

        Command _GetStartedTappedCommand;
        public Command GetStartedTappedCommand
        {
            get
            {
                return _GetStartedTappedCommand ?? (_GetStartedTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent("GetStartedTappedCommand");
                    await Navigation.PushAsync(new LoginView());
                }));
            }
        }
    }
}
