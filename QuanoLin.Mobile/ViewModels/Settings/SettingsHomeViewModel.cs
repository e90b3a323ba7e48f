/*
 * Backs the settings home screen: navigation and action commands, plus a French/English toggle
 * that drives a full locale switch. Setting LocalizationFrench to a new value starts
 * OnLocalizationChanged, which asks the user to confirm and then shows a modal LocaleLoadingPage.
 * It then changes the locale, clears cached API data, reloads string resources, refetches the
 * mobile summary and replaces the root tabbed page. Afterwards it writes the toggle from the new
 * locale; if the change took effect, that equals the value already set, so no second switch
 * starts. _ignoreLocaleSwitch lets the code revert the toggle after a refusal without starting a
 * switch.
 */
using QuanoLin.Mobile.Services;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views;
using QuanoLin.Mobile.Views.Account;

using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;

using System.Threading.Tasks;

using Xamarin.Forms;
using QuanoLin.Mobile.Views.Settings;
using Microsoft.AppCenter.Crashes;
using System;
using System.Linq;
using Xamarin.Essentials;
using SymeFen.Mobile.Controls;

namespace QuanoLin.Mobile.ViewModels.Settings
{
    public class SettingsHomeViewModel : ViewModel<SettingsHomeViewResources>
    {

        #region Variables
        private bool _LocalizationFrench;
        /// <summary>
        /// The constructor overwrites this initial true with false.
        /// </summary>
        private bool _EnableFrench = true;
        private Command _AccountTappedCommand;
        private Command _AboutTappedCommand;
        private Command _ContactTappedCommand;
        private Command _TermsTappedCommand;
        private Command _WriteReviewTappedCommand;
        private Command _LogoutTappedCommand;
        #endregion

        #region Constructors

        public SettingsHomeViewModel()
        {
            IsBusy = false;

            // Written to the field, not the property, so the initial value raises no notification
            // and starts no locale switch.
            _LocalizationFrench = !LocalizationService.IsEnglish;

            EnableFrench = false;

            
        }

        #endregion

        

        #region Events

        public bool EnableFrench
        {
            get { return _EnableFrench; }
            set { SetProperty(ref _EnableFrench, value); }
        }

        public bool LocalizationFrench
        {
            get { return _LocalizationFrench; }
            set 
            { 
                // SetProperty returns true only when the value changed, so assigning the current
                // value does nothing more.
                var result = SetProperty(ref _LocalizationFrench, value);

                if (result)
                {
                    if (!_ignoreLocaleSwitch)
                    {
                        // The returned Task is not awaited; the setter returns while the prompt
                        // and the switch continue.
                        OnLocalizationChanged(value);
                    }
                    else
                    {
                        // Clears the one-shot flag so the next real toggle is handled again.
                        _ignoreLocaleSwitch = false;
                    }
                }
            }
        }

        public Command AccountTappedCommand => _AccountTappedCommand ?? (_AccountTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(AccountTappedCommand));
            await Navigation.PushAsync(new UserProfileView());
        }));

        public Command AboutTappedCommand => _AboutTappedCommand ?? (_AboutTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(AboutTappedCommand));
            await Navigation.PushAsync(new AboutView());
        }));

        public Command ContactTappedCommand => _ContactTappedCommand ?? (_ContactTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(ContactTappedCommand));
            await Navigation.PushAsync(new ContactUsView());
        }));

        public Command TermsTappedCommand => _TermsTappedCommand ?? (_TermsTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(TermsTappedCommand));
            await Navigation.PushAsync(new TermsView());
        }));

        public Command WriteReviewTappedCommand => _WriteReviewTappedCommand ?? (_WriteReviewTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent(nameof(WriteReviewTappedCommand));
            // Resolves the platform's IStoreReview implementation through DependencyService each
            // time the command runs.
            DependencyService.Get<IStoreReview>().RequestReview();
        }));

        public Command LogoutTappedCommand => _LogoutTappedCommand ?? (_LogoutTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent(nameof(LogoutTappedCommand));
            // Only sends the logout request through MessagingManager; nothing else is done here.
            MessagingManager.SendLogoutRequest();
        }));

        #endregion

        /// <summary>
        /// Set just before a refused switch reverts the toggle, and cleared by the setter on the
        /// next change it sees.
        /// </summary>
        bool _ignoreLocaleSwitch;
        private async Task OnLocalizationChanged(bool isFrench)
        {
            // Returns without prompting while another busy operation runs; the toggle keeps its
            // new value in that case.
            if (IsBusy)
                return;

            var yes = await DisplayYesNo(StringResources.GetCommonField("languageSwitchTitle"), StringResources.GetCommonField("languageSwitch"));

            // The flag is set before the property write so the revert does not start a second
            // prompt; the reverted value comes from the actual current locale.
            if (!yes)
            {
                _ignoreLocaleSwitch = true;
                LocalizationFrench = !LocalizationService.IsEnglish;
                return;
            }
            
            IsBusy = true;

            LocaleLoadingPage loading = null;

            try
            { 
                var currentLocal = LocalizationService.CurrentLocale;
                // Maps the requested state to a locale key; if that key already matches the
                // current locale, the whole block is skipped and only IsBusy changes.
                var localToSwitch = isFrench ? LocalizationService.FR_KEY : LocalizationService.EN_KEY;
                
                if (LocalizationService.CurrentLocale != localToSwitch)
                {
                    loading = new LocaleLoadingPage(StringResources.GetLoadingMessage("switchingLocales"));

                    // wait page to show up
                    await Navigation.PushModalAsync(loading);

                    // hack to reset 
                    SingletonManager<AppPreferences>.Default.CurrentLocale = localToSwitch;
                    // After these two writes, the stored preference again holds currentLocal.
                    SingletonManager<AppPreferences>.Default.CurrentLocale = currentLocal;

                    if (isFrench == false)
                    {
                        LocalizationService.ChangeLocaleToEnglish();
                    }
                    else
                    {
                        LocalizationService.ChangeLocaleToFrench();
                    }

                    // Clears the cached pension, benefit, HCSA, benefit card and prior
                    // authorization data held by the API services before new data is fetched.
                    ApiServicesManager.Default.MemberApiService.ClearPensionSummaryCache();
                    ApiServicesManager.Default.MemberApiService.ClearBenefitSummaryCache();
                    ApiServicesManager.Default.MemberApiService.ClearHCSASummaryCache();
                    ApiServicesManager.Default.ResourcesApiService.ClearBeneftiCardCache();
                    ApiServicesManager.Default.ResourcesApiService.ClearPriorAuthCache();

                    // Load the string resources. This is needed because App.Run will never be called, nor will the Initialize() in App
                    StringResources.LoadResources(true);

                    // update message
                    loading.UpdateMessage(StringResources.GetLoadingMessage("refreshingData"));

                    // it takes a while
                    await ApiServicesManager.Default.MemberApiService.GetMobileSummary();

                    // make sure the toggle is in-sync with the current locale
                    LocalizationFrench = !LocalizationService.IsEnglish;

                    // load the page
                    var rootView = new RootTabbedView(true);
                    // Requires the first page of NavigationStack to be a RootTabbedView; it is
                    // unsubscribed, and the new root is inserted beneath it.
                    var currentPage = Navigation.NavigationStack[0] as RootTabbedView;

                    // Make sure the current page is unsubscribed to messaging
                    currentPage.Unsubscribe();

                    // add the now view and then pop everything
                    Navigation.InsertPageBefore(rootView, currentPage);
                    // The loading modal is dismissed first, then the top page of the navigation
                    // stack is popped without animation.
                    await Navigation.PopModalAsync();
                    await Navigation.PopAsync(false);

                    // dismiss the loading view
                    loading.Done();
                    // Clearing the reference tells the finally block that the modal was already
                    // popped.
                    loading = null;
                }
            }
            catch (ApiException ex)
            {
                // The retry reruns the whole method from the confirmation prompt with the same
                // isFrench.
                HandleApiException(ex, async () =>
                {
                    await OnLocalizationChanged(isFrench);
                });
            }
            catch (Exception ex)
            {
                // Any other failure shows an alert with the exception message and reports it to
                // App Center Crashes.
                await DisplayAlert("Error", "Unable to change locals as cannot make request to server. Following error occured and has been logged.\r\nError:" + ex.Message);
                Crashes.TrackError(ex);
            }
            finally
            {
                // Pops the loading page only when a failure left it on the modal stack; after
                // success, loading is null.
                if (loading != null && Navigation.ModalStack.Contains(loading))
                {
                    await Navigation.PopModalAsync();
                }

                // Cleared on every path, including the skip when the locale already matched.
                IsBusy = false;
            }
        }
    }


    /// <summary>
    /// Modal page that shows only a full-screen Loading control; UpdateMessage and Done cast
    /// Content back to Loading, so Content must stay a Loading.
    /// </summary>
    class LocaleLoadingPage : ContentPage
    {
        public LocaleLoadingPage(string message)
        {
            Content = new Loading
            {
                InputTransparent = false,
                LoadingMessage = message,
                IsVisible = true,
                IsRunning = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }

        public void UpdateMessage(string msg)
        {
            var v = Content as Loading;
            v.LoadingMessage = msg;
        }

        public void Done()
        {
            var v = Content as Loading;
            v.IsRunning = false;
        }
        /// <summary>
        /// Returning true consumes the hardware back button, so the page cannot be dismissed while
        /// a switch is under way.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
