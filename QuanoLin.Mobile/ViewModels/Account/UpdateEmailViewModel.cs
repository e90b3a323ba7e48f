/*
 * Lets the member change the email address on their profile. ValidateInternal checks the email and
 * its confirmation for presence, pattern and equality, keeping a separate Validation object for
 * each. SaveInternal sends the pair with the username and current password. Once the server
 * accepts it, SaveInternal updates the cached profile email and saves the application state.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewResources.Account;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;


namespace QuanoLin.Mobile.ViewModels.Account
{
    public class UpdateEmailViewModel : UpdateProfileViewModel<UpdateEmailViewResources>
    {
        public UpdateEmailViewModel()
        {

        }

        private string _Email = "";
        public string Email
        {
            get { return _Email; }
            set { SetProperty(ref _Email, value); }
        }

        private string _ConfirmEmail = "";
        public string ConfirmEmail
        {
            get { return _ConfirmEmail; }
            set { SetProperty(ref _ConfirmEmail, value); }
        }

        Validation _EmailValidation;
        public Validation EmailValidation
        {
            get { return _EmailValidation; }
            set { SetProperty(ref _EmailValidation, value); }
        }

        Validation _ConfirmEmailValidation;
        public Validation ConfirmEmailValidation
        {
            get { return _ConfirmEmailValidation; }
            set { SetProperty(ref _ConfirmEmailValidation, value); }
        }

        private Regex _emailRegex = new Regex(
     @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");

        private bool ValuesChanged()
        {
            return Email != ApplicationState.MemberSummary.BankingInformation.BankNumber ||
                ConfirmEmail != ApplicationState.MemberSummary.BankingInformation.AccountNumber;
        }

        internal protected override async Task<bool> SaveInternal()
        {
            IsBusy = true;
            ErrorMessage = string.Empty;
            LoadingMessage = StringResources.GetCommonLoadingMessage("updating");

            try
            {
                var profile = new UserProfile()
                {
                    Email = Email,
                    ConfirmEmail = ConfirmEmail,
                    Username = ApplicationState.Username,
                    CurrentPassword = CurrentPassword
                };

                await ApiServicesManager.Default.AccountApiService.UpdateUserProfile(profile); 

                // Only the email is cached locally; the confirmation is sent to the server but not
                // stored.
                ApplicationState.UserProfile.Email = Email;
                ApplicationState.Save();

                return true;
            }
            catch (ApiException apiException)
            {
                HandleApiException(apiException, () => SaveTappedCommand.Execute(null));
                return false;
            }
            catch (Exception exception)
            {
                await DisplayAlert("Update Error", "Unable to update, following error occured and has been logged.\r\nError:" + exception.Message);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                return false;
            }
            finally
            {
                IsBusy = false;
            }

        }

        protected override bool ValidateInternal()
        {
            bool valid = true;

            // Checks accumulate with &=, so both fields always receive their own messages.
            valid &= PerformFieldValidation(
                () => Email.Length == 0,
                () => StringResources.GetErrorMessage("emailNotProvided"),
                v => EmailValidation = v);

            // The pattern check runs only for a non-empty field, so the not-provided message is
            // not overwritten.
            if (EmailValidation == null)
            {
                valid &= PerformFieldValidation(
                    () => !_emailRegex.IsMatch(Email),
                    () => StringResources.GetErrorMessage("emailInvalid"),
                    v => EmailValidation = v);
            }

            valid &= PerformFieldValidation(
               () => ConfirmEmail.Length == 0,
               () => StringResources.GetErrorMessage("emailNotProvided"),
               v => ConfirmEmailValidation = v);

            if (ConfirmEmailValidation == null)
            {
                valid &= PerformFieldValidation(
                    () => !_emailRegex.IsMatch(ConfirmEmail),
                    () => StringResources.GetErrorMessage("emailInvalid"),
                    v => ConfirmEmailValidation = v);

            }

            if ((ConfirmEmailValidation == null) && (Email.Length > 0) && (ConfirmEmail.Length > 0))
            {
                valid &= PerformFieldValidation(
                    () => !Email.Equals(ConfirmEmail),
                    () => StringResources.GetErrorMessage("emailMatch"),
                    v => ConfirmEmailValidation = v);
            }


            return valid;

        }
    }
}
