/*
 * Drives a two-step password recovery screen. The user first enters a username, and a successful
 * lookup returns a secret question; answering it resets the password. The private state field
 * decides which step ShowNextState performs. The Username and SecretAnswer setters consult that
 * field, so only the current step's input enables the button. The button tap and both keyboard
 * Done keys funnel into ShowNextState behind the same NextButtonEnabled gate. API failures leave
 * the state unchanged and appear in ErrorMessage, so the same step can be retried.
 */
using System.Threading.Tasks;
using System;
using System.Linq;
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;
using Xamarin.Forms;
using QuanoLin.Mobile.ViewResources.Account;

namespace QuanoLin.Mobile.ViewModels.Account {
    public class ForgotPasswordViewModel : ViewModel<ForgotPasswordViewResources>
    {
        /// <summary>
        /// Steps of the flow. The value moves forward only after the ForgotPassword call succeeds
        /// and is never set back within an instance.
        /// </summary>
        enum ForgotPasswordState
        {
            UsernameEntryState,
            SecertQuestionEntryState
        }
        private ForgotPasswordState forgotPasswordState = ForgotPasswordState.UsernameEntryState;
        private string _Username = "";
        private string _SecretQuestion = "";
        private string _SecretAnswer = "";
        private bool _NextButtonEnabled;
        private bool _SecertQuestionVisible;
        private string _CurrentButtonText = "";

        public ForgotPasswordViewModel()
        {
            // Starts on the username step, so the button shows the Next label until the step
            // advances and switches it to Done.
            CurrentButtonText = StringResources.NextButtonText;
        }

        public string Username
        {
            get { return _Username; }
            set
            {
                SetProperty(ref _Username, value);
                // Username edits affect the button only in the first step, and once the question
                // is shown they no longer change it. An empty value disables it: clearing "jo" to
                // "" sets NextButtonEnabled to false.
                if (forgotPasswordState == ForgotPasswordState.UsernameEntryState)
                {
                    NextButtonEnabled = value.Length > 0;
                }
            }
        }

        public string SecretQuestion
        {
            get { return _SecretQuestion; }
            set { SetProperty(ref _SecretQuestion, value); }
        }

        public string SecretAnswer
        {
            get { return _SecretAnswer; }
            set
            {
                SetProperty(ref _SecretAnswer, value);
                // Mirrors the Username rule for the second step: the answer gates the button only
                // while the question step is active.
                if (forgotPasswordState == ForgotPasswordState.SecertQuestionEntryState)
                {
                    NextButtonEnabled = value.Length > 0;
                }
            }
        }

        public string CurrentButtonText
        {
            get { return _CurrentButtonText; }
            set { SetProperty(ref _CurrentButtonText, value); }
        }

        public bool NextButtonEnabled
        {
            get { return _NextButtonEnabled; }
            set { SetProperty(ref _NextButtonEnabled, value); }
        }

        public bool SecertQuestionVisible
        {
            get { return _SecertQuestionVisible; }
            set { SetProperty(ref _SecertQuestionVisible, value); }
        }

        Command _NextTappedCommand;
        public Command NextTappedCommand
        {
            get
            {
                return _NextTappedCommand ?? (_NextTappedCommand =
                        new Command(async () =>
                        {
                            TrackUserInteractionEvent("NextTappedCommand");
                            await ShowNextState();
                        },
                        () =>
                        {
                            // One gate shared by all three commands, so a keyboard Done key
                            // follows the same rule as the button.
                            return (NextButtonEnabled);
                        }
                        ));
            }
        }

        Command _SecretAnswerDoneKeyTappedCommand;
        public Command SecretAnswerDoneKeyTappedCommand
        {
            get
            {
                return _SecretAnswerDoneKeyTappedCommand ?? (_SecretAnswerDoneKeyTappedCommand =
                        new Command(async () =>
                        {
                            TrackUserInteractionEvent("SecretAnswerDoneKeyTappedCommand");
                            await ShowNextState();
                        },
                        () =>
                        {
                            return (NextButtonEnabled);
                        }
                        ));
            }
        }

        Command _UsernameDoneKeyTappedCommand;
        public Command UsernameDoneKeyTappedCommand
        {
            get
            {
                return _UsernameDoneKeyTappedCommand ?? (_UsernameDoneKeyTappedCommand =
                        new Command(async () =>
                        {
                            TrackUserInteractionEvent("UsernameDoneKeyTappedCommand");
                            await ShowNextState();
                        },
                        () =>
                        {
                            return (NextButtonEnabled);
                        }
                        ));
            }
        }

        private async Task ShowNextState()
        {

            IsBusy = true;
            // Uses the localized loading text whose key equals "loading" ignoring case. If no
            // entry matches, the ?. yields null instead of throwing.
            LoadingMessage = StringResources.LoadingMessages.FirstOrDefault(t => t.Key.Equals("loading", StringComparison.OrdinalIgnoreCase))?.Value;
            ErrorMessage = "";
            try
            {

                if (forgotPasswordState == ForgotPasswordState.UsernameEntryState)
                {
                    try
                    {
                        
                        // The lookup must succeed before any state changes, so a failed lookup
                        // keeps the user on the username step.
                        var fp = await ApiServicesManager.Default.AccountApiService.ForgotPassword(Username);
                        forgotPasswordState = ForgotPasswordState.SecertQuestionEntryState;
                        SecertQuestionVisible = true;
                        // The button is disabled again because the answer is still empty; typing
                        // an answer re-enables it through the SecretAnswer setter.
                        NextButtonEnabled = false;
                        SecretQuestion = fp.Question;
                        CurrentButtonText = StringResources.DoneButtonText;
                    }
                    catch (ApiException e)
                    {
                        ErrorMessage = FixErrorMessage(e.ApiError.Message);
                        // Returning here still runs the outer finally, so IsBusy is cleared on
                        // failure too.
                        return; 
                    }
                }
                else
                {
                    try
                    {

                        // Sends the username, the question text received in step one and the
                        // answer. The alert and the page pop run only if the reset call does not
                        // throw.
                        await ApiServicesManager.Default.AccountApiService.ResetPassword(Username, SecretQuestion, SecretAnswer);
                        await DisplayAlert(StringResources.CompleteTitle, StringResources.CompleteMessage);
                        await Navigation.PopAsync();
                        
                    }
                    catch (ApiException e)
                    {
                        ErrorMessage = FixErrorMessage(e.ApiError.Message);
                        return;
                    }
                }
                
            }
            finally
            {
                IsBusy = false;
            }

        }

        private string FixErrorMessage(string errorMessage)
        { 
            // Converts server HTML breaks for display: each "<br>" becomes a newline and each
            // literal "<\br>" is removed, so "a<br>b<\br>" becomes "a", newline, "b". The message
            // must be non-null.
            return errorMessage.Replace("<br>", "\n").Replace(@"<\br>", "");
        }



    }
}
