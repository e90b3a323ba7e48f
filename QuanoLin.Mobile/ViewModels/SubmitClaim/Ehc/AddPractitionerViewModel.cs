/*
 * Collects a practitioner's first name, last name and registration number, either for a new entry
 * or to edit an existing one. SetClinicToEdit fills the fields from a Practitioners object and
 * switches the button to update wording. Create copies the fields onto the object the base class
 * builds, and ValidateInternal checks every field, setting one Validation property per field.
 */
using System;
using System.Text.RegularExpressions;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using Microsoft.AppCenter.Crashes;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc
{
    public class AddPractitionerViewModel : AddViewModel<AddPractitionerViewResources>
    {
        public AddPractitionerViewModel()
        { 
            // The practitioner type is read once, at construction, from the name of the selected
            // service category.
            PractitionerType = ApplicationState.SubmitNewClaimState.SelectedServiceType.BenefitCategory.Name;
            // Fills the button text's placeholder with an empty string and trims the leftover
            // space, so a text of "Add {0}" would become "Add".
            StringResources.AddButtonText = string.Format(StringResources.AddButtonText, "").Trim();
        }

        public override void SetClinicToEdit(Clinic clinic)
        {
            // A null clinic changes nothing, so the fields stay empty and the add wording stays in
            // place.
            if (clinic != null)
            {
                // These casts require a Practitioners; any other Clinic throws
                // InvalidCastException before the base call runs.
                FirstName = ((Practitioners)clinic).FirstName;
                LastName = ((Practitioners)clinic).LastName;
                RegistrationNumber = ((Practitioners)clinic).RegistrationNumber;
                base.SetClinicToEdit(clinic);

                StringResources.AddButtonText = string.Format(StringResources.GetNonPropertyField("UpdateButtonText"), ApplicationState.SubmitNewClaimState.SelectedServiceType.BenefitCategory.Name);
            }
        }

        protected override Clinic Create()
        {
            // The casts below assume the base class returns a Practitioners.
            Clinic clinic = base.Create();
            ((Practitioners)clinic).FirstName = _FirstName;
            ((Practitioners)clinic).LastName = _LastName;
            ((Practitioners)clinic).RegistrationNumber = _RegistrationNumber;
            return clinic;
        }

        protected override bool ValidateInternal()
        {
            // Allows 1 to 20 letters, digits or hyphens: "AB-1234" passes, "AB 1234" fails on the
            // space, and a 21-character value fails on length.
            Regex _registrationNumRegex = new Regex("^[a-zA-Z0-9-]{1,20}$");

            bool valid = true;
            // Compound &= always evaluates its right side, so every field gets its Validation set
            // even after an earlier check has failed.
            valid &= PerformFieldValidation(() => { return string.IsNullOrEmpty(FirstName); }, "FirstName", (Validation v) => { FirstNameValidation = v; });
            valid &= PerformFieldValidation(() => { return string.IsNullOrEmpty(LastName); }, "LastName", (Validation v) => { LastNameValidation = v; });
            valid &= PerformFieldValidation(() => { return string.IsNullOrEmpty(RegistrationNumber); }, "RegistrationNumber", (Validation v) => { RegistrationNumberValidation = v; });
            // The format rule runs only when the emptiness check left no validation set, so an
            // empty number gets one message, not two.
            if (RegistrationNumberValidation == null) //Has no error yet
            {
                valid &= PerformFieldValidation(() => { return !_registrationNumRegex.IsMatch(RegistrationNumber); }, "RegistrationNumberFormat", (Validation v) => { RegistrationNumberValidation = v; });
            }

            return valid;
        }

        Validation _FirstNameValidation;
        Validation _LastNameValidation;
        Validation _RegistrationNumberValidation;

        public Validation FirstNameValidation { get => _FirstNameValidation; set => SetProperty(ref _FirstNameValidation, value); }
        public Validation LastNameValidation { get => _LastNameValidation; set => SetProperty(ref _LastNameValidation, value); }
        public Validation RegistrationNumberValidation { get => _RegistrationNumberValidation; set => SetProperty(ref _RegistrationNumberValidation, value); }

        string _FirstName = "";
        string _LastName = "";
        string _PractitionerType = "";
        string _RegistrationNumber = "";

        public string FirstName { get => _FirstName; set => SetProperty(ref _FirstName, value); }
        public string LastName { get => _LastName; set => SetProperty(ref _LastName, value); }
        public string PractitionerType { get => _PractitionerType; set => SetProperty(ref _PractitionerType, value); }
        public string RegistrationNumber { get => _RegistrationNumber; set => SetProperty(ref _RegistrationNumber, value); }
    }
}
