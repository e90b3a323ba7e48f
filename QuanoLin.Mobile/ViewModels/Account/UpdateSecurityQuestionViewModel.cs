/*
 * Screen model for changing the security question. It preselects the stored question and loads the
 * choices in the background on construction. On save it posts the question, answer, username and
 * current password to the profile endpoint, then records the new question in application state.
 * API errors go to HandleApiException together with a retry action.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewResources.Account;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.Account
{
    public class UpdateSecurityQuestionViewModel : UpdateProfileViewModel<UpdateSecurityQuestionViewResources>
    {
        public UpdateSecurityQuestionViewModel()
        {
            // Empty when no profile is cached.
            SelectedSecurityQuestion = ApplicationState.UserProfile?.SecurityQuestion ?? "";
            StartRetrievingSecurityQuestions();
        }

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
            set { SetProperty(ref _SelectedSecurityQuestion, value); }
        }

        private string _SecurityAnswer = "";
        public string SecurityAnswer
        {
            get { return _SecurityAnswer; }
            set { SetProperty(ref _SecurityAnswer, value); }
        }

        private Validation _SecurityAnswerValidation;
        public Validation SecurityAnswerValidation
        {
            get { return _SecurityAnswerValidation; }
            set { SetProperty(ref _SecurityAnswerValidation, value); }
        }

        /// <summary>
        /// Fire-and-forget from the constructor; on an API error the handler is given this method
        /// again as its retry.
        /// </summary>
        private async void StartRetrievingSecurityQuestions()
        {
            try
            {
                // Questions are added only after the call succeeds, so a failed attempt adds
                // nothing before a retry.
                SecurityQuestions.AddRange(await ApiServicesManager.Default.AccountApiService.GetSecurityQuestions());
            }
            catch (ApiException apiException)
            {
                HandleApiException(apiException, StartRetrievingSecurityQuestions);
            }
        }

        internal protected override async Task<bool> SaveInternal()
        {
            // Busy is set before the call and cleared in the finally block on success and on
            // failure.
            IsBusy = true;
            ErrorMessage = string.Empty;
            LoadingMessage = StringResources.GetCommonLoadingMessage("updating");

            try
            {
                // A fresh profile is sent, so only these four fields carry values.
                var profile = new UserProfile()
                {
                    SecurityQuestion = SelectedSecurityQuestion,
                    SecurityAnswer = SecurityAnswer,
                    Username = ApplicationState.Username,
                    CurrentPassword = CurrentPassword
                };

                await ApiServicesManager.Default.AccountApiService.UpdateUserProfile(profile);

                // Expects a cached UserProfile. Changing its member does not save by itself, hence
                // the explicit Save, and the answer is not kept locally.
                ApplicationState.UserProfile.SecurityQuestion = SelectedSecurityQuestion;
                ApplicationState.Save();

                return true;
            }
            catch (ApiException apiException)
            {
                // Retrying reruns the whole save command, including validation.
                HandleApiException(apiException, () => SaveTappedCommand.Execute(null));
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override bool ValidateInternal()
        {
            // Only the answer is checked here; the base class checks the password.
            return PerformFieldValidation(() => string.IsNullOrEmpty(SecurityAnswer), "answerRequiredError", v => SecurityAnswerValidation = v);
        }
    }
}
