/*
 * Changes the member's password. The new password and its confirmation are checked for length and
 * match, then sent with the username and current password in a profile update. Unlike the email
 * and banking forms, validation reports one ErrorMessage and stops at the first failure. A
 * successful save changes no cached state.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewResources.Account;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace QuanoLin.Mobile.ViewModels.Account
{
    public class UpdatePasswordViewModel : UpdateProfileViewModel<UpdatePasswordViewResources>
    {
        public UpdatePasswordViewModel()
        {
        }

        private string _NewPassword = "";
        public string NewPassword
        {
            get { return _NewPassword; }
            set { SetProperty(ref _NewPassword, value); }
        }

        private string _ConfirmedNewPassword = "";
        public string ConfirmedNewPassword
        {
            get { return _ConfirmedNewPassword; }
            set { SetProperty(ref _ConfirmedNewPassword, value); }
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
                    NewPassword = NewPassword,
                    ConfirmNewPassword = ConfirmedNewPassword,
                    Username = ApplicationState.Username,
                    CurrentPassword = CurrentPassword
                };
                
                // Success returns true without touching ApplicationState; failures take the same
                // handler, alert and crash-report paths as the other update forms.
                await ApiServicesManager.Default.AccountApiService.UpdateUserProfile(profile);
                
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
            // Length limits apply only to a non-empty field and allow 8 to 15 characters
            // inclusive: 7 or 16 characters fail, while 8 and 15 pass.
            if (this.NewPassword.Length > 0)
            {
                if (NewPassword.Length < 8 || NewPassword.Length > 15)
                {
                    ErrorMessage = StringResources.GetErrorMessage("passwordLengthNew");
                    return false;
                }
            }

            if (this.ConfirmedNewPassword.Length > 0)
            {
                if (ConfirmedNewPassword.Length < 8 || ConfirmedNewPassword.Length > 15)
                {
                    ErrorMessage = StringResources.GetErrorMessage("passwordLengthNew");
                    return false;
                }
            }

            // The match check needs both fields filled, so one empty and one filled field reach
            // the success path. Equals here is ordinal and case-sensitive.
            if (this.NewPassword.Length > 0 && this.ConfirmedNewPassword.Length > 0 && !NewPassword.Equals(ConfirmedNewPassword))
            {
                ErrorMessage = StringResources.GetErrorMessage("passwordMatch");
                return false;
            }

            // Clears any message left from an earlier failed attempt before reporting success.
            ErrorMessage = "";
            return true;

        }
    }
}
