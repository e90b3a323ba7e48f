/*
 * Wraps a clinic or provider for selection lists in a claim flow, with flags for selection,
 * newness, deletion and editing. Its display name is worked out on every read from the benefit and
 * service type selected in the shared application state. Because of this, no change notification
 * is raised when that state changes.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.Models
{
    public class ClinicObservable: ObservableObject
    {
        private bool _IsSelected;
        private bool _IsNew;
        private bool _IsDeletable;
        private bool _IsEditable;

        public ClinicObservable(Clinic clinic)
        {
            Clinic = clinic;
        }

        public Clinic Clinic { get; set; }

        public string FullName
        {
            get
            {
                // SelectedBenefit must be set before this is read. Extended health in the
                // other-extended-health category shows the clinic name, other extended health and
                // dental show the person's name, and drug shows the clinic name.
                var benefitType = SingletonManager<QuanoLin.Mobile.ApplicationState>.Default.SubmitNewClaimState.SelectedBenefit.BenefitType;

                if (benefitType.IsExtendedHealthCare())
                {
                    if (SingletonManager<QuanoLin.Mobile.ApplicationState>.Default.SubmitNewClaimState.SelectedServiceType.BenefitCategory.IsOtherExtendedHealth())
                    {
                        return Clinic.ClinicName;
                    }
                    
                    return $"{Clinic.FirstName} {Clinic.LastName}";
                    
                }
                if (benefitType.IsDental())
                {
                    return $"{Clinic.FirstName} {Clinic.LastName}";
                }
                if (benefitType.IsDrug())
                {
                    return Clinic.ClinicName;
                }

                // Any other benefit type falls through to this fixed text.
                return "NOT SURE WHAT TYPE OF BENEFIT THIS IS!";
            }
        }

        public string FullAddress
        {
            // A missing address shows as an empty string.
            get { return Clinic.Address ?? ""; }
        }

        public string Phone
        {
            get { return Clinic.Phone; }
        }

        public bool IsSelected { get => _IsSelected; set => SetProperty(ref _IsSelected, value); }
        public bool IsNew { get => _IsNew; set => SetProperty(ref _IsNew, value); }
        public bool IsDeletable { get => _IsDeletable; set => SetProperty(ref _IsDeletable, value); }
        public bool IsEditable { get => _IsEditable; set => SetProperty(ref _IsEditable, value); }
    }
}
