/*
 * Drives a sign-in prompt shown after an API error. Setting ApiError splits a heading out of the
 * error text for the title and turns HTML line breaks into plain text. The username is prefilled
 * from the last terms-acceptance record or from application state, and editing either credential
 * toggles the login command. A successful login stores the token, fetches the member summary, runs
 * CallbackWhenDone and closes the modal; an API failure leaves the prompt open with ErrorMessage
 * set.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.ViewResources.Account;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Account
{
    public class AuthenticateViewModel : ViewModel<AuthenticateViewResources>
    {
        #region Properties

        private ApiError _ApiError;
        public ApiError ApiError
        {
            get => _ApiError;
            // The value must not be null, because its Message is read directly. No change
            // notification is raised for ApiError itself, only for Title and Message.
            set
            {
                _ApiError = value;

                var message = value.Message;
                // ExtractTitle strips the heading from message through ref before conversion. For
                // example, "Access Denied<br>Try again" gives the title "Access Denied" and the
                // message "Try again".
                Title = ExtractTitle(ref message);
                Message = ConvertMessage(message);
            }
        }

        private string _Message = "";
        public string Message
        {
            get => _Message;
            set => SetProperty(ref _Message, value);
        }

        private string _Username = "";
        public string Username
        {
            get => _Username;
            set
            {
                SetProperty(ref _Username, value);
                OnUsernamePasswordChanged();
            }
        }

        private string _Password = "";
        public string Password
        {
            get => _Password;
            set
            {
                SetProperty(ref _Password, value);
                OnUsernamePasswordChanged();
            }
        }

        private bool _LoginButtonEnabled;
        public bool LoginButtonEnabled
        {
            get => _LoginButtonEnabled;
            set => SetProperty(ref _LoginButtonEnabled, value);
        }

        private bool _HidePassword = true;
        public bool HidePassword
        {
            get => _HidePassword;
            set
            {
                if (value != _HidePassword)
                {
                    TrackUserInteractionEvent(value ? "Password.Hidden" : "Password.Visible");
                }
                SetProperty(ref _HidePassword, value);
            }
        }

        private bool _HideTogglePassword = true;
        public bool HideTogglePassword
        {
            get => _HideTogglePassword;
            set => SetProperty(ref _HideTogglePassword, value);
        }

        #endregion

        #region Commands

        private Command _LoginTappedCommand;
        public Command LoginTappedCommand =>
            _LoginTappedCommand ?? (_LoginTappedCommand = new Command(async () =>
            {
                TrackUserInteractionEvent("LoginTappedCommand");
                await OnLoginTappedCommand();
            },() => LoginButtonEnabled));

        #endregion

        #region Layout/Events Support

        public Action CallbackWhenDone { get; internal set; }

        #endregion

        #region Contructors

        public AuthenticateViewModel()
        {
            // Prefers the SignedInUsername saved when terms were accepted; if there is no such
            // record it uses ApplicationState.Username.
            Username = SingletonManager<AppPreferences>.Default.TermsAccepted != null ?
                SingletonManager<AppPreferences>.Default.TermsAccepted.SignedInUsername : 
                ApplicationState.Username;
        }

        #endregion

        #region About Dialog

        private string ConvertMessage(string message)
        {
            // The double break is replaced first so it becomes a blank line rather than two
            // spaces. For example, "a<br><br>b<br>c" becomes "a\n\nb c".
            return message.Replace("<br><br>", "\n\n").Replace("<br>", " ");
        }

        /// <summary>
        /// Checks known headings in order and the first match wins. A match is found by substring,
        /// but removal needs the exact heading followed by "&lt;br&gt;", otherwise the message is
        /// left unchanged. If nothing matches, the resource session-expired text is used and the
        /// message is untouched.
        /// </summary>
        private string ExtractTitle(ref string message)
        {
            if (message.Contains("timed out"))
            {
                message = message.Replace("Your session has timed out.<br>", "");
                return "Your session has timed out";
            }

            if (message.Contains("été interrompue."))
            {
                message = message.Replace("Votre session a été interrompue.<br>", "");
                return "Votre session a été interrompue";
            }

            if (message.Contains("Multiple users accessing your Account."))
            {
                message = message.Replace("Multiple users accessing your Account.<br>", "");
                return "Multiple users accessing your Account";
            }

            if (message.Contains("Plusieurs utilisateurs accèdent à votre compte"))
            {
                message = message.Replace("Plusieurs utilisateurs accèdent à votre compte.<br>", "");
                return "Plusieurs utilisateurs accèdent à votre compte";
            }

            if (message.Contains("Access Denied"))
            {
                message = message.Replace("Access Denied<br>", "");
                return "Access Denied";
            }

            if (message.Contains("Accès refusé"))
            {
                message = message.Replace("Accès refusé<br>", "");
                return "Accès refusé";
            }

            return StringResources.SessionExpiredMessage;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The token is stored in preferences before the summary request. If any awaited call
        /// throws an ApiException, the callback is skipped and the modal stays open; IsBusy is
        /// always reset.
        /// </summary>
        private async Task OnLoginTappedCommand()
        {
            IsBusy = true;
            ErrorMessage = null;

            try
            {
                var loginResult = await ApiServicesManager.Default.AccountApiService.Login(Username, Password);

                // store token result into preferences manager
                SingletonManager<AppPreferences>.Default.TokenResponse = loginResult;

                // get user summary after successful login
                await ApiServicesManager.Default.MemberApiService.GetMobileSummary();

                // invoke action to notify login succeeded
                CallbackWhenDone?.Invoke();

                // dismiss ourself from modal stack
                await Navigation.PopModalAsync();
            }
            catch (ApiException exc)
            {
                ErrorMessage = exc.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Reads the backing fields directly. Login is enabled only when both fields are non-empty,
        /// HideTogglePassword becomes true whenever the password has text, and the command is told
        /// to re-check CanExecute.
        /// </summary>
        private void OnUsernamePasswordChanged()
        {
            LoginButtonEnabled = !string.IsNullOrEmpty(_Username) && !string.IsNullOrEmpty(_Password);
            HideTogglePassword = _Password?.Length > 0;
            _LoginTappedCommand?.ChangeCanExecute();
        }

        #endregion
    }
}
