/*
 * Drives the screen where the user picks the clinic or practitioner for a claim: searching by
 * phone number and postal code, adding or editing one by hand, or going to receipt image upload. A
 * search removes any earlier searched group from Clinics and inserts the new results at the top.
 * An empty result turns on the add-new and upload-image buttons. LoadFromStateInternal fills
 * several string resources with a category word chosen from the selected benefit type. Clinics,
 * NewClinicGroup, ShowNewClinic and the button flags are inherited from SelectionViewModel.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using QuanoLin.Mobile.Views.SubmitClaim.Ehc;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc
{
    public class PractitionerSelectionViewModel : SelectionViewModel<PractitionerSelectionViewResources>
    {
        private bool _SearchClinicsEmpty;
        private bool _SearchResultsEmpty;
        private string _SearchPostalCodeText = "";
        private string _SearchPhoneNumberText = "";

        public bool SearchClinicsEmpty
        {
            get => this._SearchClinicsEmpty;
            set => this.SetProperty(ref this._SearchClinicsEmpty, value, nameof(SearchClinicsEmpty));
        }

        /// <summary>
        /// Set to true after a search that returns no clinics, and to false after one that returns
        /// any.
        /// </summary>
        public bool SearchResultsEmpty
        {
            get => this._SearchResultsEmpty;
            set => this.SetProperty(ref this._SearchResultsEmpty, value, nameof(SearchResultsEmpty));
        }

        public string SearchPostalCodeText
        {
            get => this._SearchPostalCodeText;
            set => this.SetProperty(ref this._SearchPostalCodeText, value, nameof(SearchPostalCodeText));
        }

        public string SearchPhoneNumberText
        {
            get => this._SearchPhoneNumberText;
            set => this.SetProperty(ref this._SearchPhoneNumberText, value, nameof(SearchPhoneNumberText));
        }

        private Command _SearchTappedCommand;

        public Command SearchTappedCommand =>
            _SearchTappedCommand ?? (_SearchTappedCommand = new Command(async () =>
            {
                TrackUserInteractionEvent(nameof(SearchTappedCommand));

                // The search runs only when both the postal code and the phone number match their
                // patterns, so both fields are required.
                if (Validate())
                    await SearchPractitioner();
            }));

        private Command _UploadImageTappedCommand;

        public Command UploadImageTappedCommand =>
            _UploadImageTappedCommand ?? (_UploadImageTappedCommand = new Command(async () =>
            {
                TrackUserInteractionEvent(nameof(UploadImageTappedCommand));
                // Captures the current top page before navigating. Once the upload screen is
                // shown, that listing page is removed from the stack, so going back skips it.
                var commonListingPage = SubmitClaimNavigation.NavigationStack.Last();
                await ShowUploadReceipts();
                SubmitClaimNavigation.RemovePage(commonListingPage);
            }));

        private async Task SearchPractitioner()
        {
            // IsBusy is cleared in the finally block whether the search succeeds, hits an API
            // error or throws.
            IsBusy = true;
            LoadingMessage = StringResources.GetLoadingMessage("searching");

            try
            {
                var clinics = await ApiServicesManager.Default.ClinicsApiService.SearchClinics(CategorySelected, SearchPhoneNumberText, SearchPostalCodeText);

                // Earlier results are removed only after the API call returns, so a failed search
                // leaves the previous results in place.
                RemovePreviouslySearchClinics();

                if (clinics.Count == 0)
                {
                    // The add-new button is offered only if the user has not already added a new
                    // practitioner.
                    if (!HasNewPractitioner)
                        ShowAddNewButton = true;

                    ShowUploadImageButton = true;
                    SearchResultsEmpty = true;
                    PreviouslyUsedClinicsEmpty = false;
                }
                else
                {
                    ShowAddNewButton = false;
                    ShowUploadImageButton = false;
                    SearchResultsEmpty = false;

                    // The group header comes from FoundPractitionerSectionText formatted with
                    // CategoryName.
                    var clinicGroup = new ClinicObservableGrouped(clinics.Select(t => new ClinicObservable(t)), string.Format(StringResources.FoundPractitionerSectionText, CategoryName))
                    {
                        Type = ClinicObservableGroupedType.SearchedClinics
                    };

                    // Index 0 puts the search results above every other group in Clinics.
                    Clinics.Insert(0, clinicGroup);
                    PreviouslyUsedClinicsEmpty = false;
                }
            }
            catch (ApiException ex)
            {
                // HandleApiException receives a retry delegate that reruns the whole search with
                // the current field values.
                HandleApiException(ex, async () => await this.SearchPractitioner());
            }
            catch (Exception e)
            {
                // Any other exception is shown to the user with its message and reported to App
                // Center Crashes.
                await DisplayAlert("Submit Claim Error", "Unable to search , following error occured and has been logged.\r\nError:" + e.Message);
                Crashes.TrackError(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void RemovePreviouslySearchClinics()
        {
            var clinicGroup = Clinics.FirstOrDefault(t => t.Type == ClinicObservableGroupedType.SearchedClinics);
            if (clinicGroup != null)
                Clinics.Remove(clinicGroup);
        }

        /// <summary>
        /// True when Clinics contains a group of the NewClinics type, meaning the user has added a
        /// practitioner by hand.
        /// </summary>
        private bool HasNewPractitioner => Clinics.Any(t => t.Type == ClinicObservableGroupedType.NewClinics);

        protected override void LoadFromStateInternal()
        {
            var category = "";

            // If the benefit type is none of the three kinds, category stays empty and the
            // resources are formatted with empty text.
            if (SubmitNewClaimState.SelectedBenefit.BenefitType.IsExtendedHealthCare())
                category = StringResources.GetNonPropertyField("PractitionerText");

            else if (SubmitNewClaimState.SelectedBenefit.BenefitType.IsDrug())
                category = StringResources.GetNonPropertyField("DrugText");

            else if (SubmitNewClaimState.SelectedBenefit.BenefitType.IsDental())
                category = StringResources.GetNonPropertyField("DentalText");

            // Each resource string is replaced by its formatted result, so any {0} in it is filled
            // once. A later call would format the already-filled text and keep the first category.
            StringResources.NoClinicAvailable = string.Format(StringResources.NoClinicAvailable, category);
            StringResources.SearchHelpText = string.Format(StringResources.SearchHelpText, category);
            StringResources.AddButtonText = string.Format(StringResources.AddButtonText, category);
            StringResources.AddHelpText = string.Format(StringResources.AddHelpText, category);
            StringResources.SearchButtonText = string.Format(StringResources.SearchButtonText, category);
            StringResources.PreviousClinicSectionText = string.Format(StringResources.PreviousClinicSectionText, category);
            StringResources.UploadImageHelpText = string.Format(StringResources.UploadImageHelpText, category);
        }

        protected override Task EditTappedInternal(ClinicObservable clinic)
        {
            return SubmitClaimNavigation.PushAsync(new AddPractitionerView(clinic.Clinic, async newClinic =>
            {
                // The edited clinic is removed and re-inserted at the same index in the new-clinic
                // group after its Clinic is swapped, so the list shows the change in place.
                var list = NewClinicGroup;
                var itemIndex = list.IndexOf(clinic);
                list.RemoveAt(itemIndex);

                clinic.Clinic = newClinic;

                list.Insert(itemIndex, clinic);
                await SubmitClaimNavigation.PopAsync();
            }, async () =>
            {
                await SubmitClaimNavigation.PopAsync();
            }));
        }

        /// <summary>
        /// Clinics loaded from elsewhere cannot be edited here; only clinics the user adds, which
        /// are flagged IsEditable, can.
        /// </summary>
        protected override bool LoadedClinicsEditible => false;

        protected override Task AddTappedInternal()
        {
            return SubmitClaimNavigation.PushAsync(new AddPractitionerView(async clinic =>
            {
                // Hand-added clinics are flagged as new, deletable and editable, so they are the
                // ones EditTappedInternal can later change.
                var c = new ClinicObservable(clinic)
                {
                    IsNew = true,
                    IsDeletable = true,
                    IsEditable = true
                };

                ShowNewClinic(c);

                await SubmitClaimNavigation.PopAsync();
            }, async () =>
            {
                await SubmitClaimNavigation.PopAsync();
            }));
        }

        private Validation _PhoneValidation;

        public Validation PhoneValidation
        {
            get => this._PhoneValidation;
            set => this.SetProperty(ref this._PhoneValidation, value, nameof(PhoneValidation));
        }

        private Validation _PostalValidation;

        public Validation PostalValidation
        {
            get => this._PostalValidation;
            set => this.SetProperty(ref this._PostalValidation, value, nameof(PostalValidation));
        }

        private bool Validate()
        {
            var fieldsValid = true;

            // Both checks always run because `&=` does not short-circuit, so both fields show
            // their errors at once.
            fieldsValid &= PerformFieldValidation(() => !_postalRegex.IsMatch(SearchPostalCodeText), "Postal", v => PostalValidation = v);
            fieldsValid &= PerformFieldValidation(() => !_phoneRegex.IsMatch(SearchPhoneNumberText), "Phone", v => PhoneValidation = v);
            return fieldsValid;
        }

        /// <summary>
        /// Whole-string match for a Canadian postal code in upper case: letter, digit, letter, an
        /// optional single space, then digit, letter, digit, with the first letter limited to the
        /// listed set. For example, "K1A 0B1" matches, but "k1a0b1" and "K1A  0B1" do not.
        /// </summary>
        private Regex _postalRegex = new Regex(@"\A[ABCEGHJKLMNPRSTVXY]\d[A-Z] ?\d[A-Z]\d\z");
        /// <summary>
        /// Ten digits grouped 3-3-4, with optional parentheses around the first three and an
        /// optional space, comma or hyphen between groups. For example, "(613) 555-0100",
        /// "613-555-0100" and "6135550100" all match.
        /// </summary>
        private Regex _phoneRegex = new Regex(@"^[(]?[0-9]{3}[)]?[ ,-]?[0-9]{3}[ ,-]?[0-9]{4}$");
    }
}
