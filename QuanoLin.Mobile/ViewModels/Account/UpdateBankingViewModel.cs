/*
 * Edits the member's bank transit, institution and account numbers. The constructor copies the
 * current values from the cached member summary into the bound properties. ValidateInternal checks
 * each field's presence and length and sets a Validation object per field. SaveInternal sends the
 * numbers with the client IP and the current password. Only after the server call succeeds does it
 * write them back into the cached summary and save it. CurrentPassword, SaveTappedCommand and the
 * validation and error helpers are inherited from the base class.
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
    public class UpdateBankingViewModel : UpdateProfileViewModel<UpdateBankingViewResources>
    {
        public UpdateBankingViewModel()
        {
            // Starts the form with the cached numbers; ValuesChanged later compares the edited
            // fields against this same source.
            TransitNumber = this.ApplicationState.MemberSummary.BankingInformation.BankTransitNumber;
            InstitutionNumber = this.ApplicationState.MemberSummary.BankingInformation.BankNumber;
            AccountNumber = this.ApplicationState.MemberSummary.BankingInformation.AccountNumber;
        }

        private string _TransitNumber = "";
        public string TransitNumber
        {
            get { return _TransitNumber; }
            set { SetProperty(ref _TransitNumber, value); }
        }

        private string _InstitutionNumber = "";
        public string InstitutionNumber
        {
            get { return _InstitutionNumber; }
            set { SetProperty(ref _InstitutionNumber, value); }
        }

        private string _AccountNumber = "";
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set { SetProperty(ref _AccountNumber, value); }
        }

        Validation _TransitValidation;
        public Validation TransitValidation
        {
            get { return _TransitValidation; }
            set { SetProperty(ref _TransitValidation, value); }
        }

        Validation _InstitutionValidation;
        public Validation InstitutionValidation
        {
            get { return _InstitutionValidation; }
            set { SetProperty(ref _InstitutionValidation, value); }
        }

        Validation _AccountValidation;
        public Validation AccountValidation
        {
            get { return _AccountValidation; }
            set { SetProperty(ref _AccountValidation, value); }
        }

        private bool ValuesChanged()
        {
            // True when any one of the three fields differs from the cached value by ordinal
            // string comparison. For example, changing only the account number returns true.
            return TransitNumber != ApplicationState.MemberSummary.BankingInformation.BankTransitNumber ||
                InstitutionNumber != ApplicationState.MemberSummary.BankingInformation.BankNumber ||
                AccountNumber != ApplicationState.MemberSummary.BankingInformation.AccountNumber;
        }

        internal protected override async Task<bool> SaveInternal()
        {
            IsBusy = true;
            ErrorMessage = string.Empty;
            LoadingMessage = StringResources.GetCommonLoadingMessage("updating");

            try
            {
                var userBankingInformation = new BankingInformationUpdateRequest()
                {
                    AccountNumber = AccountNumber,
                    ClientIP = DependencyService.Resolve<IIpAddressManager>().GetIpAddress(),
                    CurrentPassword = CurrentPassword,
                    InstitutionNumber = InstitutionNumber,
                    TransitNumber = TransitNumber
                };

                // The cache is updated only after this call returns without throwing, so a
                // rejected update leaves the cached banking details as they were.
                await ApiServicesManager.Default.AccountApiService.UpdateUserBanking(userBankingInformation);

                ApplicationState.MemberSummary.BankingInformation.AccountNumber = AccountNumber;
                ApplicationState.MemberSummary.BankingInformation.BankTransitNumber = TransitNumber;
                ApplicationState.MemberSummary.BankingInformation.BankNumber = InstitutionNumber;
                ApplicationState.Save();

                return true;
            }
            catch (ApiException apiException)
            {
                // API errors go to the shared handler together with a callback that re-executes
                // the save command; the save reports false.
                HandleApiException(apiException, () => SaveTappedCommand.Execute(null));
                return false;
            }
            catch (Exception exception)
            {
                // Any other failure is shown to the user and reported to App Center crash
                // tracking, and false tells the caller nothing was saved.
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

            // &= evaluates every check, unlike &&, so each field gets its own message even after
            // an earlier field fails.
            valid &= PerformFieldValidation(
                   () => TransitNumber.Length == 0,
                   () => StringResources.GetErrorMessage("transitNumberError"),
                   v => TransitValidation = v);
            // The length rule runs only when the emptiness check left no message, so an empty
            // field keeps the missing-value message. Transit numbers must be exactly 5 characters:
            // "1234" fails and "12345" passes.
            if (TransitValidation == null)
            {
                valid &= PerformFieldValidation(
              () => TransitNumber.Length != 5,
              () => StringResources.GetErrorMessage("transitNumberValidationError"),
              v => TransitValidation = v);
            }


            valid &= PerformFieldValidation(
                   () => InstitutionNumber.Length == 0,
                   () => StringResources.GetErrorMessage("institutionNumberError"),
                   v => InstitutionValidation = v);
            // Institution numbers must be exactly 3 characters: "004" passes and "04" fails.
            if (InstitutionValidation == null)
            {
                valid &= PerformFieldValidation(
              () => InstitutionNumber.Length != 3,
              () => StringResources.GetErrorMessage("institutionNumberValidationError"),
              v => InstitutionValidation = v);
            }


            valid &= PerformFieldValidation(
                   () => AccountNumber.Length == 0,
                   () => StringResources.GetErrorMessage("accountNumberError"),
                   v => AccountValidation = v);
            // Account numbers may be 7 to 16 characters inclusive: 6 fails, 7 and 16 pass, and 17
            // fails.
            if (AccountValidation == null)
            {
                valid &= PerformFieldValidation(
              () => (AccountNumber.Length < 7 || AccountNumber.Length > 16),
              () => StringResources.GetErrorMessage("accountNumberValidationError"),
              v => AccountValidation = v);
            }


            return valid;

        }
    }
}
