/*
 * Backs the sign-in screen: it holds the entered credentials and display flags, then validates,
 * submits and routes the user afterwards. Login checks both fields, saves or clears the remembered
 * username, calls the account API and hands the token to CompleteLogin. CompleteLogin stores the
 * token, loads the member summary and picks the welcome text. NagivateToNextPageAfterWelcome
 * relies on IsUserFirstTime, which compares the stored terms record with Username, to choose
 * between the terms page and the main tabs. Username and Password changes both pass through
 * OnUsernamePasswordChanged.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using QuanoLin.Mobile.Views;
using QuanoLin.Mobile.Views.Account;
using QuanoLin.Mobile.Views.Settings;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewResources.Account;
using Xamarin.Essentials;
using QuanoLin.Mobile.Models;
using SymeFen.Identity;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.ViewModels.Account
{
    public class LoginViewModel : ViewModel<LoginViewResources>
    {
        string _Username = "";
        string _Password = "";
        bool _RememberMe;
        bool _HidePassword = true;
        bool _HideTogglePassword = true;
        string _WelcomeText = "";
        string _UserFirstname = "";

        public LoginViewModel()
        {
            ShowNavigationBar = false;
            ShowNavigationBackButton = false;

            // Prefills the saved username; assigning through the property also runs
            // OnUsernamePasswordChanged. The _RememberMe field is set directly, so this restore
            // records no RememberMe tracking event.
            Username = SingletonManager<AppPreferences>.Default.RememberedUsername;
            if (!string.IsNullOrEmpty(Username))
            {
                _RememberMe = true;
            }
        }

        public string Username
        {
            get { return _Username; }
            set
            {
                SetProperty(ref _Username, value);

                OnUsernamePasswordChanged();
            }
        }

        public string Password
        {
            get { return _Password; }
            set
            {
                SetProperty(ref _Password, value);

                OnUsernamePasswordChanged();
            }
        }
        public bool RememberMe
        {
            get { return _RememberMe; }
            set
            {
                SetProperty(ref _RememberMe, value);
                // Every change, including the toggle from RememberMeTappedCommand, records an
                // Enabled or Disabled event.
                TrackUserInteractionEvent("RememberMe." + (value ? "Enabled" : "Disabled"));
            }
        }
        public bool HidePassword
        {
            get { return _HidePassword; }
            set
            {
                // The comparison must come before SetProperty updates the field, because
                // afterwards value and _HidePassword would always be equal. Setting the same value
                // again records nothing.
                if (value != _HidePassword)
                {
                    TrackUserInteractionEvent(value ? "Password.Hidden" : "Password.Visible");
                }

                SetProperty(ref _HidePassword, value);

            }
        }

        public bool HideTogglePassword
        {
            get { return _HideTogglePassword; }
            set { SetProperty(ref _HideTogglePassword, value); }
        }

        public string WelcomeText
        {
            get { return _WelcomeText; }
            set { SetProperty(ref _WelcomeText, value); }
        }

        public string UserFirstname
        {
            get { return _UserFirstname; }
            set { SetProperty(ref _UserFirstname, value); }
        }




        Command _LocaleChangeTappedCommand;
        public Command LocaleChangeTappedCommand
        {
            get
            {
                return _LocaleChangeTappedCommand ?? (_LocaleChangeTappedCommand =
                        new Command(() =>
                        {
                            TrackUserInteractionEvent("LocaleChangeTappedCommand");
                            // Field messages were built from the current language's resources, so
                            // they are cleared before the swap. LoadResources(true) then reloads
                            // the strings for the new locale.
                            ClearValidation();
                            LocalizationService.SwapLocales();
                            StringResources.LoadResources(true);
                        }));
            }
        }

        Command _ContactUsTappedCommand;
        public Command ContactUsTappedCommand
        {
            get
            {
                return _ContactUsTappedCommand ?? (_ContactUsTappedCommand =
                        new Command(async () =>
                        {
                            TrackUserInteractionEvent("ContactUsTappedCommand");
                            await Navigation.PushAsync(new ContactUsView());
                        }));
            }
        }

        Command _ErrorMessageTappedCommand;
        public Command ErrorMessageTappedCommand
        {
            get
            {
                return _ErrorMessageTappedCommand ?? (_ErrorMessageTappedCommand =
                        new Command(() =>
                        {
                            // Tapping the error banner dismisses it by clearing the message.
                            ErrorMessage = null;
                        }));
            }
        }

        Command _ForgotPasswordTappedCommand;
        public Command ForgotPasswordTappedCommand
        {
            get
            {
                return _ForgotPasswordTappedCommand ?? (_ForgotPasswordTappedCommand =
                        new Command(async () =>
                        {
                            TrackUserInteractionEvent("ForgotPasswordTappedCommand");
                            // An app setting chooses between opening the recovery page in the
                            // system browser and pushing the in-app ForgotPasswordView.
                            if (AppSettings.ForgotPassword.LinkToWebsite)
                            {
                                await Browser.OpenAsync(AppSettings.ForgotPassword.ForgotPasswordLink);
                            }
                            else
                            {
                                await Navigation.PushAsync(new ForgotPasswordView());
                            }
                        }));
            }
        }

        Command _NotMemberTappedCommand;
        public Command NotMemberTappedCommand
        {
            get
            {
                return _NotMemberTappedCommand ?? (_NotMemberTappedCommand =
                        new Command
                        (
                            async () =>
                            {
                                TrackUserInteractionEvent("NotMemberTappedCommand");
                                await Browser.OpenAsync("https://www.union-local.example");
                            }
                        ));
            }
        }

        Command _LoginTappedCommand;
        public Command LoginTappedCommand
        {
            get
            {
                return _LoginTappedCommand ?? (_LoginTappedCommand =
                        new Command(() =>
                        {
                            TrackUserInteractionEvent("LoginTappedCommand");
                            // Login is async void, so the command returns before the request
                            // completes. Progress and failures surface only through IsBusy and
                            // ErrorMessage.
                            Login();
                        },
                        () =>
                        {
                            return true;
                        }));

            }
        }

        Command _RememberMeTappedCommand;
        public Command RememberMeTappedCommand
        {
            get
            {
                return _RememberMeTappedCommand ?? (_RememberMeTappedCommand =
                        new Command(() =>
                        {
                            TrackUserInteractionEvent("RememberMeTappedCommand");
                            RememberMe = !RememberMe;
                        }));
            }
        }

        public async Task NagivateToNextPageAfterWelcome()
        {

            if (IsUserFirstTime())
            {
                // This forces the terms to be show on the next sign in, even of the same user signs in.
                SingletonManager<AppPreferences>.Default.TermsAccepted = null;
                await Navigation.PushAsync(new AcceptTermsView(Username));
            }
            else
            {
                await Navigation.PushAsync(new RootTabbedView(false));
                // Remove the Signin page
                for (int I = Navigation.NavigationStack.Count, J = 0; J < I - 1; J++)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[0]);
                }

            }
        }

        /// <summary>
        /// A sign-in counts as first time when no terms acceptance is stored, or when the stored
        /// one belongs to a different username. Switching accounts on the same device therefore
        /// leads to the terms page again.
        /// </summary>
        bool IsUserFirstTime()
        {
            var lastTerms = SingletonManager<AppPreferences>.Default.TermsAccepted;
            if (lastTerms == null)
            {
                return true;
            } else if (lastTerms.SignedInUsername != Username)
            {
                return true;
            }

            return false;
        }



        Validation _UsernameValidation;
        public Validation UsernameValidation
        {
            get { return _UsernameValidation; }
            set { SetProperty(ref _UsernameValidation, value); }
        }

        Validation _PasswordValidation;
        public Validation PasswordValidation
        {
            get { return _PasswordValidation; }
            set { SetProperty(ref _PasswordValidation, value); }
        }

        private async void Login()
        {
            // Both fields are checked before returning, so every missing-field message shows at
            // once. A field that is now filled has its earlier message cleared to null.
            if (string.IsNullOrEmpty(Username))
            {
                UsernameValidation = new Validation
                {
                    IsValid = false,
                    Message = StringResources.GetErrorMessage("noUsername"),
                    Color = (Color)Application.Current.Resources["LightTextColor"]
                };
            }
            else
            {
                UsernameValidation = null;
            }

            if (string.IsNullOrEmpty(Password))
            {
                PasswordValidation = new Validation { IsValid = false, Message = StringResources.GetErrorMessage("noPassword"), Color = (Color)Application.Current.Resources["LightTextColor"] };
            }
            else
            {
                PasswordValidation = null;
            }

            // A non-null Validation marks a failed field, so either one stops the request before
            // IsBusy is set.
            if (PasswordValidation != null || UsernameValidation != null)
                return;

            IsBusy = true;
            ErrorMessage = string.Empty;
            LoadingMessage = StringResources.GetLoadingMessage("loggingIn");

            try
            {
                // The remembered username is saved or cleared before the API call, so the choice
                // holds even when the login then fails.
                if (RememberMe)
                {
                    SingletonManager<AppPreferences>.Default.RememberedUsername = Username;
                }
                else
                {
                    SingletonManager<AppPreferences>.Default.RememberedUsername = null;
                }

                TokenResponse tokenResponse = await ApiServicesManager.Default.AccountApiService.Login(Username, Password);
                await CompleteLogin(tokenResponse, false);
            }
            catch (ApiException apiException)
            {

                // This particular API error code pushes the activation screen, passing it this
                // view model. The finally block still clears IsBusy after this return.
                if (apiException.ApiError.ErrorCode == 268439555)
                {
                    await Navigation.PushAsync(new ActivationView(Username, this));
                    return;
                }

                // For this generic error, the readable text is taken from ApiError.Error with
                // "<br>" turned into newlines. Every other API error shows the exception message
                // unchanged.
                if (apiException.Message.Equals("Unknown error from soap"))
                {
                    var fixedMessage = apiException.ApiError.Error.Replace("<br>", "\n");
                    ErrorMessage = fixedMessage;
                }
                else
                {
                    ErrorMessage = apiException.Message;
                }
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task CompleteLogin(TokenResponse tokenResponse, bool fromActivation)
        {
            // The token is stored before the summary request is made, and the first name is read
            // only after that request completes.
            SingletonManager<AppPreferences>.Default.TokenResponse = tokenResponse;

            await ApiServicesManager.Default.MemberApiService.GetMobileSummary();
            UserFirstname = ApplicationState.MemberSummary.FirstName;

            // Coming from activation always selects the first-time welcome, whatever the stored
            // terms record says. The | operator evaluates both operands.
            if (IsUserFirstTime() | fromActivation)
            {
                WelcomeText = StringResources.WelcomeTextFirstTime;
            }
            else
            {
                WelcomeText = StringResources.WelcomeText;
            }

            // Login completion is announced only after the welcome text is set. IsBusy is cleared
            // here as well as in Login's finally block.
            DependencyService.Resolve<MessagingManager>().SendLoginComplete();
            IsBusy = false;
        }

        private async Task OnUsernamePasswordChanged()
        {
            // The visibility toggle appears only once a password has been typed. For a null
            // password, the lifted comparison null > 0 is false.
            HideTogglePassword = _Password?.Length > 0;

            // Two reserved usernames, compared ignoring case, act as hidden commands: one shows an
            // alert titled with a service address, the other pushes the BuiltBy page. Either way
            // the field is reset to empty, which re-enters this method but matches neither name.
            if ((Username != null) && Username.Equals("showmetheapi", StringComparison.OrdinalIgnoreCase))
            {
                await DisplayAlert("https://api.benefits-service.example", "");
                Username = "";
                return;
            }

            if ((Username != null) && Username.Equals("whobuiltthis", StringComparison.OrdinalIgnoreCase))
            {
                await Navigation.PushAsync(new BuiltBy());
                Username = "";
                return;
            }

        }

        private void ClearValidation()
        {
            // Null is what marks a field as valid throughout this class, so this clears both
            // messages.
            UsernameValidation = null;
            PasswordValidation = null;
        }

    }
}
