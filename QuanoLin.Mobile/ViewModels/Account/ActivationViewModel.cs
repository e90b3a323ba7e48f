/*
 * Runs an account activation wizard whose steps go from terms and conditions through password,
 * email and security question setup to conditions of use and a final completion step. The back and
 * next commands move CurrentActivationState one step at a time through the two navigation
 * handlers, and each move is followed by SetUIFromState, which redraws the buttons, title and help
 * text for the new step. Field setters re-run validation and recompute NextButtonEnabled, which in
 * turn refreshes whether both next commands can execute. On the conditions step, next sends the
 * collected fields to the account API; the returned token is kept and handed to LoginViewModel
 * when the completion step is confirmed. LoginViewModel must be set before a temporary password is
 * typed or completion runs, since both read it.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.Account;
using SymeFen.Identity;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using SymeFen.Mobile.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Account
{
    public class ActivationViewModel : ViewModel<ActivationViewResources>
    {
        /// <summary>
        /// Members are listed in wizard order; the two navigation handlers step through them in
        /// this order and ProgressPercent maps the first four to 0, 0.2, 0.4 and 0.6.
        /// </summary>
        public enum ActivationState
        {
            TermsAndConditions,
            PasswordSetup,
            EmailSetup,
            SecurityQuestion,
            ConditionsOfUse,
            Completed
        }

        #region Properties

        /// <summary>
        /// Read for two things: its Password is compared with the temporary password the user
        /// types, and its CompleteLogin finishes sign-in once activation is confirmed.
        /// </summary>
        public LoginViewModel LoginViewModel { get; internal set; }

        public string CurrentUsername { get; set; }
        /// <summary>
        /// Filled by ActivateAccount when the API call succeeds, and passed to CompleteLogin by
        /// CompleteActivation.
        /// </summary>
        public TokenResponse TokenResponse { get; set; }

        /// <summary>
        /// Set to true only when a back request arrives on the TermsAndConditions step; every other
        /// back request sets it to false.
        /// </summary>
        public bool AllowHardwareBackButton { get; private set; }
        /// <summary>
        /// True after any of the three back commands and false after either next command.
        /// </summary>
        public bool WasNavigatingBack { get; set; }

        private ActivationState _CurrentActivationState;
        
        private bool _BackButtonVisible = true;
        public bool BackButtonVisible
        {
            get { return _BackButtonVisible; }
            set { SetProperty(ref _BackButtonVisible, value); }
        }

        private string _NextButtonText = "";
        public string NextButtonText
        {
            get { return _NextButtonText; }
            set { SetProperty(ref _NextButtonText, value); }
        }

        private bool _NextButtonEnabled = true;
        public bool NextButtonEnabled
        {
            get { return _NextButtonEnabled; }
            // As well as storing the value, this tells both next commands (if they have been
            // created) to re-query their CanExecute predicate, which reads this property.
            set { SetProperty(ref _NextButtonEnabled, value); _NextTappedCommand?.ChangeCanExecute(); _NextSwippedCommand?.ChangeCanExecute(); }
        }

        private string _CurrentHelpText = "";
        public string CurrentHelpText
        {
            get { return _CurrentHelpText; }
            set { SetProperty(ref _CurrentHelpText, value); }
        }

        public ActivationState CurrentActivationState
        {
            get { return _CurrentActivationState; }
            set { SetProperty(ref _CurrentActivationState, value); }
        }
        
        private bool _ProgressVisible = true;
        public bool ProgressVisible
        {
            get { return _ProgressVisible; }
            set { SetProperty(ref _ProgressVisible, value); }
        }

        #endregion Properties

        #region Commands

        private Command _CloseTappedCommand;

        public Command CloseTappedCommand
        {
            // Created lazily on first read; it pops the page without changing the wizard state.
            get { return _CloseTappedCommand ?? (_CloseTappedCommand = new Command(async () =>
            {
                TrackUserInteractionEvent("CloseTappedCommand");
                await Navigation.PopAsync();
            })); }
        }

        private Command _BackTappedCommand;

        public Command BackTappedCommand
        {
            // The tapped, hardware and swiped back commands share the same body: flag the move as
            // backward, then step back one state.
            get { return _BackTappedCommand ?? (_BackTappedCommand = new Command(() =>
            {
                TrackUserInteractionEvent("BackTappedCommand");
                WasNavigatingBack = true;
                HandleNavigationBackForState();
            })); }
        }

        private Command _HardwareBackButtonTappedCommand;

        public Command HardwareBackButtonTappedCommand
        {
            get { return _HardwareBackButtonTappedCommand ?? (_HardwareBackButtonTappedCommand = new Command(() =>
            {
                TrackUserInteractionEvent("HardwareBackButtonTappedCommand");
                WasNavigatingBack = true;
                HandleNavigationBackForState();
            })); }
        }

        private Command _BackSwippedCommand;

        public Command BackSwippedCommand
        {
            get { return _BackSwippedCommand ?? (_BackSwippedCommand = new Command(() =>
            {
                TrackUserInteractionEvent("BackSwippedCommand");
                WasNavigatingBack = true;
                HandleNavigationBackForState();
            })); }
        }

        private Command _NextTappedCommand;

        public Command NextTappedCommand
        {
            // The second delegate is the CanExecute check, so the command is disabled whenever
            // NextButtonEnabled is false.
            get { return _NextTappedCommand ?? (_NextTappedCommand = new Command(() =>
            {
                TrackUserInteractionEvent("NextTappedCommand");
                WasNavigatingBack = false;
                HandleNavigationNextForState();
            }, () => NextButtonEnabled)); }
        }

        private Command _NextSwippedCommand;

        public Command NextSwippedCommand
        {
            get { return _NextSwippedCommand ?? (_NextSwippedCommand = new Command(() =>
            {
                TrackUserInteractionEvent("NextSwippedCommand");
                WasNavigatingBack = false;
                // A swipe on the Completed step is ignored, so CompleteActivation can only be
                // reached through the tapped next command.
                if (CurrentActivationState != ActivationState.Completed)
                    HandleNavigationNextForState();
            }, () => NextButtonEnabled)); }
        }

        #endregion

        #region Contructors

        public ActivationViewModel()
        {
            ShowNavigationBar = true;
            ShowNavigationBackButton = false;
            // Busy is set here; it is cleared in the finally block of ActivateAccount.
            IsBusy = true;

            // retrieve terms and conditions from assets
            string contentName = "terms";
            StartRetrievingContent(contentName,
                item => { TermsContent = "<div style='color: rgba(0,0,0,0.87);'>" + item?.Content + "</div>"; });

            contentName = "conditions";
            StartRetrievingContent(contentName,
                item => { ConditionsOfUseContent = "<div style='color: rgba(0,0,0,0.87);'>" + item?.Content + "</div>"; });

            // Security questions load in the background. SetUIFromState then draws the first step,
            // because the state field still holds the enum default, TermsAndConditions.
            StartRetrievingSecurityQuestions();
            SetUIFromState();
        }

        #endregion

        #region Floating Action Button & Titles

        /// <summary>
        /// Both ConditionsOfUse and Completed fall to the default of 0.8, so the bar never reaches
        /// 1.
        /// </summary>
        public float ProgressPercent
        {
            get
            {
                switch (CurrentActivationState)
                {
                    case ActivationState.TermsAndConditions:
                        return 0f;
                    case ActivationState.PasswordSetup:
                        return 0.2f;
                    case ActivationState.EmailSetup:
                        return 0.4f;
                    case ActivationState.SecurityQuestion:
                        return 0.6f;
                    default:
                        return .8f;
                }
            }
        }

        #endregion

        #region State Machine Support

        /// <summary>
        /// On the first step the state does not change and hardware back is allowed. Completed has
        /// no case, so back there only redraws the UI.
        /// </summary>
        private void HandleNavigationBackForState()
        {
            AllowHardwareBackButton = false;
            switch (CurrentActivationState)
            {
                case ActivationState.TermsAndConditions:
                    AllowHardwareBackButton = true;
                    break;
                case ActivationState.PasswordSetup:
                    CurrentActivationState = ActivationState.TermsAndConditions;
                    break;
                case ActivationState.EmailSetup:
                    CurrentActivationState = ActivationState.PasswordSetup;
                    break;
                case ActivationState.SecurityQuestion:
                    CurrentActivationState = ActivationState.EmailSetup;
                    break;
                case ActivationState.ConditionsOfUse:
                    CurrentActivationState = ActivationState.SecurityQuestion;
                    break;
            }

            SetUIFromState();
        }

        /// <summary>
        /// On ConditionsOfUse the state is not changed here. ActivateAccount is async void, so the
        /// SetUIFromState call below runs as soon as the API call starts. ActivateAccount moves to
        /// Completed and redraws the UI itself on success.
        /// </summary>
        private void HandleNavigationNextForState()
        {
            switch (CurrentActivationState)
            {
                case ActivationState.TermsAndConditions:
                    CurrentActivationState = ActivationState.PasswordSetup;
                    break;
                case ActivationState.PasswordSetup:
                    CurrentActivationState = ActivationState.EmailSetup;
                    break;
                case ActivationState.EmailSetup:
                    CurrentActivationState = ActivationState.SecurityQuestion;
                    break;
                case ActivationState.SecurityQuestion:
                    CurrentActivationState = ActivationState.ConditionsOfUse;
                    break;
                case ActivationState.ConditionsOfUse:
                    ActivateAccount();
                    break;
                case ActivationState.Completed:
                    CompleteActivation();
                    break;
            }
            SetUIFromState();
        }

        private void SetUIFromState()
        {
            // Clearing here means any error shown on one step is removed on every step change.
            ErrorMessage = "";
            SetButtonNextEnabledForState();
            SetButtonsTextForState();
            SetTitleTextForState();
            SetHelpTextForState();
        }

        /// <summary>
        /// Steps without a case (terms, conditions of use, completed) always allow next. The
        /// password and email checks also run their validators, so recomputing this also refreshes
        /// those fields' validation messages.
        /// </summary>
        private void SetButtonNextEnabledForState()
        {
            var enabled = true;
            switch (CurrentActivationState)
            {
                case ActivationState.PasswordSetup:
                    enabled = PasswordSetupNextEnabled;
                    break;
                case ActivationState.EmailSetup:
                    enabled = EmailSetupNextEnabled;
                    break;
                case ActivationState.SecurityQuestion:
                    enabled = SecurityQuestionSetupNextEnabled;
                    break;
            }
            NextButtonEnabled = enabled;
        }

        /// <summary>
        /// The terms and conditions steps label next as agree, the middle steps as next, and
        /// Completed as complete. The back button is hidden on the first and last steps.
        /// </summary>
        private void SetButtonsTextForState()
        {
            switch (CurrentActivationState)
            {
                case ActivationState.TermsAndConditions:
                    BackButtonVisible = false;
                    NextButtonText = StringResources.ButtonAgreeText;
                    break;
                case ActivationState.PasswordSetup:
                case ActivationState.EmailSetup:
                case ActivationState.SecurityQuestion:
                    BackButtonVisible = true;
                    NextButtonText = StringResources.ButtonNextText;
                    break;
                case ActivationState.ConditionsOfUse:
                    BackButtonVisible = true;
                    NextButtonText = StringResources.ButtonAgreeText;
                    break;
                case ActivationState.Completed:
                    BackButtonVisible = false;
                    NextButtonText = StringResources.ButtonComplete;
                    break;
            }
        }

        /// <summary>
        /// ConditionsOfUse has no case and takes TitleStep3 through the default branch; the three
        /// setup steps share the step 2 title.
        /// </summary>
        private void SetTitleTextForState()
        {
            switch (CurrentActivationState)
            {
                case ActivationState.TermsAndConditions:
                    Title = StringResources.TitleStep1;
                    break;
                case ActivationState.PasswordSetup:
                case ActivationState.EmailSetup:
                case ActivationState.SecurityQuestion:
                    Title = StringResources.TitleStep2;
                    break;
                case ActivationState.Completed:
                    Title = StringResources.TitleStepComplete;
                    break;
                default:
                    Title = StringResources.TitleStep3;
                    break;
            }
        }

        private void SetHelpTextForState()
        {
            switch (CurrentActivationState)
            {
                case ActivationState.PasswordSetup:
                    CurrentHelpText = StringResources.Step2PasswordHelpText;
                    break;
                case ActivationState.EmailSetup:
                    CurrentHelpText = StringResources.Step2EmailHelpText;
                    break;
                case ActivationState.SecurityQuestion:
                    CurrentHelpText = StringResources.SecurityHelpText;
                    break;
                default:
                    CurrentHelpText = string.Empty;
                    break;
            }
        }

        #endregion

        #region Account Activation Support

        /// <summary>
        /// Builds the request from every wizard field, with CurrentPassword sent as the temporary
        /// password and CurrentUsername as the username.
        /// </summary>
        private async void ActivateAccount()
        {
            IsBusy = true;
            LoadingMessage = StringResources.GetLoadingMessage("activating");

            var activationAccount = new ActivationAccount
            {
                ConfirmEmail = EmailConfirmed,
                ConfirmPassword = ConfirmedNewPassword,
                Email = Email,
                Password = NewPassword,
                SecurityAnswer = SecurityAnswer,
                SecurityQuestion = SelectedSecurityQuestion,
                TemporaryPassword = CurrentPassword,
                Username = CurrentUsername
            };

            try
            {
                var tokenResponse = await ApiServicesManager.Default.AccountApiService.Activate(activationAccount);
                TokenResponse = tokenResponse;
                // On success the wizard moves straight to Completed and hides the progress bar.
                CurrentActivationState = ActivationState.Completed;
                SetUIFromState();
                ProgressVisible = false;
            }
            catch (ApiException exc)
            {
                // The error code is shown in hexadecimal, for example ErrorCode 255 gives
                // "(0xFF)". The state stays on ConditionsOfUse, so next can be pressed again to
                // retry.
                string msg = exc.ApiError.Error + " (0x" + exc.ApiError.ErrorCode.ToString("X") + ")";
                await DisplayAlert("", msg);
                ErrorMessage = msg;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Records that terms were accepted, together with the current app version and the
        /// username. It marks the login view busy, pops this page, and then completes login with
        /// the token stored by ActivateAccount.
        /// </summary>
        private async void CompleteActivation()
        {
            // mark terms as accepted
            SingletonManager<AppPreferences>.Default.TermsAccepted = new TermsAcceptedLogItem()
            {
                AppVersionAccepted = VersionTracking.CurrentVersion,
                Username = CurrentUsername,
                SignedInUsername = CurrentUsername
            };
            LoginViewModel.IsBusy = true;

            // dismiss modal dialog
            await Navigation.PopAsync();

            await LoginViewModel.CompleteLogin(TokenResponse, true);
        }
        #endregion

        #region New Email Setup & Validation

        private string _Email = "";
        public string Email
        {
            get { return _Email; }
            set
            {
                SetProperty(ref _Email, value);
                // Recomputing the next button runs ValidateEmailSetup when on the email step, and
                // validation then runs again unconditionally so the field messages update on any
                // step.
                SetButtonNextEnabledForState();
                ValidateEmailSetup();
            }
        }

        private Validation _EmailValidation;
        public Validation EmailValidation
        {
            get { return _EmailValidation; }
            set { SetProperty(ref _EmailValidation, value); }
        }

        private string _EmailConfirmed = "";
        public string EmailConfirmed
        {
            get { return _EmailConfirmed; }
            set
            {
                SetProperty(ref _EmailConfirmed, value);
                SetButtonNextEnabledForState();
                ValidateEmailSetup();
            }
        }

        private Validation _EmailConfirmedValidation;
        public Validation EmailConfirmedValidation
        {
            get { return _EmailConfirmedValidation; }
            set { SetProperty(ref _EmailConfirmedValidation, value); }
        }

        private Regex _emailRegex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
        /// <summary>
        /// Each field is checked only when non-empty, so blank fields show no error. Each check's
        /// result is ANDed into the return value. Both confirmed-email checks report through
        /// EmailConfirmedValidation, and the match check runs last.
        /// </summary>
        private bool ValidateEmailSetup()
        {
            var valid = true;

            // validate email
            if (Email.Length > 0)
            {
                valid &= PerformFieldValidation(
                    () => !_emailRegex.IsMatch(Email),
                    () => StringResources.GetErrorMessage("emailInvalid"),
                    (validation) => EmailValidation = validation);
            }

            // validate confirmed email
            if (EmailConfirmed.Length > 0)
            {
                valid &= PerformFieldValidation(
                    () => !_emailRegex.IsMatch(EmailConfirmed),
                    () => StringResources.GetErrorMessage("emailInvalid"),
                    (validation) => EmailConfirmedValidation = validation);
            }

            // validate match
            if (Email.Length > 0 && EmailConfirmed.Length > 0)
            {
                valid &= PerformFieldValidation(
                    () => !Email.Equals(EmailConfirmed),
                    () => StringResources.GetErrorMessage("emailMatch"),
                    (validation) => EmailConfirmedValidation = validation);
            }

            return valid;
        }

        /// <summary>
        /// Short-circuits: if either field is empty, next is disabled without running validation.
        /// </summary>
        private bool EmailSetupNextEnabled => Email.Length > 0 && EmailConfirmed.Length > 0 && ValidateEmailSetup();

        #endregion

        #region New Password Setup & Validation

        private string _CurrentPassword = "";

        public string CurrentPassword
        {
            get { return _CurrentPassword; }
            set
            {
                SetProperty(ref _CurrentPassword, value);
                SetButtonNextEnabledForState();
                // Setting any of the three password fields runs all password checks, so an error
                // on one field updates when another field changes.
                ValidateNewPassword();
            }
        }
        private Validation _CurrentPasswordValidation;
        public Validation CurrentPasswordValidation
        {
            get { return _CurrentPasswordValidation; }
            set { SetProperty(ref _CurrentPasswordValidation, value); }
        }




        private string _NewPassword = "";

        public string NewPassword
        {
            get { return _NewPassword; }
            set
            {
                SetProperty(ref _NewPassword, value);
                SetButtonNextEnabledForState();
                ValidateNewPassword();
            }
        }
        private Validation _NewPasswordValidation;
        public Validation NewPasswordValidation
        {
            get { return _NewPasswordValidation; }
            set { SetProperty(ref _NewPasswordValidation, value); }
        }

        private string _ConfirmedNewPassword = "";

        public string ConfirmedNewPassword
        {
            get { return _ConfirmedNewPassword; }
            set
            {
                SetProperty(ref _ConfirmedNewPassword, value);
                SetButtonNextEnabledForState();
                ValidateNewPassword();
            }
        }

        private Validation _ConfirmedPasswordValidation;
        public Validation ConfirmedPasswordValidation
        {
            get { return _ConfirmedPasswordValidation; }
            set { SetProperty(ref _ConfirmedPasswordValidation, value); }
        }

        private bool _HidePassword = true;
        public bool HidePassword
        {
            get { return _HidePassword; }
            set
            {
                if (value != _HidePassword)
                {
                    // The event is tracked only on an actual change, before the value is stored.
                    TrackUserInteractionEvent(value ? "Password.Hidden" : "Password.Visible");
                }
                SetProperty(ref _HidePassword, value);
            }
        }

        private bool _HideTogglePassword = true;
        public bool HideTogglePassword
        {
            get { return _HideTogglePassword; }
            set { SetProperty(ref _HideTogglePassword, value); }
        }

        /// <summary>
        /// The temporary password must equal the password typed on the login screen. New and
        /// confirmed passwords must be 8 to 15 characters long inclusive: 7 fails, 8 and 15 pass,
        /// and 16 fails. A mismatch is reported on the confirmed field after its length check.
        /// </summary>
        private bool ValidateNewPassword()
        {
            var valid = true;
            if (CurrentPassword.Length > 0)
            {
                valid &= PerformFieldValidation(
                    () => !this.LoginViewModel.Password.Equals(CurrentPassword),
                    () => StringResources.GetErrorMessage("temporaryPasswordError"),
                    (validation) => CurrentPasswordValidation = validation);
            }

            if (NewPassword.Length > 0)
            {
                valid &= PerformFieldValidation(
                    () => NewPassword.Length < 8 || NewPassword.Length > 15,
                    () => StringResources.GetErrorMessage("passwordLengthNew"),
                    (validation) => NewPasswordValidation = validation);
            }

            if (ConfirmedNewPassword.Length > 0)
            {
                valid &= PerformFieldValidation(
                    () => ConfirmedNewPassword.Length < 8 || ConfirmedNewPassword.Length > 15,
                    () => StringResources.GetErrorMessage("passwordLengthNew"),
                    (validation) => ConfirmedPasswordValidation = validation);
            }

            if (NewPassword.Length > 0 && ConfirmedNewPassword.Length > 0)
            {
                valid &= PerformFieldValidation(
                    () => !NewPassword.Equals(ConfirmedNewPassword),
                    () => StringResources.GetErrorMessage("passwordMatch"),
                    (validation) => ConfirmedPasswordValidation = validation);
            }

            return valid;
        }

        /// <summary>
        /// Needs all three password fields to be filled before validation runs; any empty field
        /// disables next.
        /// </summary>
        private bool PasswordSetupNextEnabled =>
            CurrentPassword.Length > 0 && 
            NewPassword.Length > 0 &&
            ConfirmedNewPassword.Length > 0  &&
            ValidateNewPassword();

        #endregion

        #region Security Question Setup & Validation

        private BatchableObservableCollection<string> _SecurityQuestions = new BatchableObservableCollection<string>();
        public BatchableObservableCollection<string> SecurityQuestions
        {
            get { return _SecurityQuestions; }
            set { SetProperty(ref _SecurityQuestions, value); }
        }

        private string _SelectedSecurityQuestion = "";

        public string SelectedSecurityQuestion
        {
            get { return _SelectedSecurityQuestion; }
            set
            {
                SetProperty(ref _SelectedSecurityQuestion, value);
                SetButtonNextEnabledForState();
                ValidateSecuritySetup();
            }
        }

        private string _SecurityAnswer = "";

        public string SecurityAnswer
        {
            get { return _SecurityAnswer; }
            set
            {
                SetProperty(ref _SecurityAnswer, value);
                SetButtonNextEnabledForState();
                ValidateSecuritySetup();
            }
        }

        private Validation _SecurityAnswerValidation;
        public Validation SecurityAnswerValidation
        {
            get { return _SecurityAnswerValidation; }
            set { SetProperty(ref _SecurityAnswerValidation, value); }
        }

        // Concrete methods
        private void StartRetrievingSecurityQuestions()
        {
            // Fetches on a thread-pool task and returns immediately. The results and any exception
            // message are sent to the main thread before they touch the bound collection or show
            // an alert.
            Task.Run(async () =>
            {
                try
                {
                    var questions = await ApiServicesManager.Default.AccountApiService.GetSecurityQuestions();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SecurityQuestions.AddRange(questions);
                    });
                }
                catch (Exception exc)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        ErrorMessage = exc.Message;
                        await DisplayAlert("", exc.Message);
                    });
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Only checks that an answer is present; its result is not used by the setters that call
        /// it.
        /// </summary>
        private bool ValidateSecuritySetup()
        {
            return PerformFieldValidation(
                () => SecurityAnswer.Length <= 0,
                () => StringResources.GetErrorMessage("answerRequiredError"),
                (validation) => SecurityAnswerValidation = validation);
        }

        /// <summary>
        /// For this step, enabling next depends only on both fields being non-empty.
        /// ValidateSecuritySetup is not consulted.
        /// </summary>
        private bool SecurityQuestionSetupNextEnabled => 
            SelectedSecurityQuestion.Length > 0 &&
            SecurityAnswer.Length > 0;

        #endregion

        #region Terms & Conditions

        private string _TermsContent = "";
        public string TermsContent
        {
            get { return _TermsContent; }
            set { SetProperty(ref _TermsContent, value); }
        }

        private string _ConditionsOfUseContent = "";
        public string ConditionsOfUseContent
        {
            get { return _ConditionsOfUseContent; }
            set { SetProperty(ref _ConditionsOfUseContent, value); }
        }

        #endregion
    }
}
