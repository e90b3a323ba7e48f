/*
 * Holds the choices a user builds up while creating a new claim. These include the claim type,
 * dependent, benefit, service type, clinic, coordination-of-benefits and HCSA answers, line items
 * per claim category, receipts and HCSA top-up selections. It is a plain class without change
 * notification, and only ClaimType has logic. Many setters are internal, so only code in the same
 * assembly can record those selections.
 */
using System.Collections.Generic;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.Models
{
    public class SubmitNewClaimState
    {
        ClaimType _claimType;
        public ClaimType ClaimType
        {
            get => _claimType;
            set
            {
                // Changing the claim type clears the answers that depend on it; assigning the same
                // type keeps them. UseHcsaForUnpaid, CertAndAuth, line items, receipts, HCSA
                // selections and UserDismissedServiceType are not reset.
                if (value != _claimType)
                {
                    _claimType = value;
                    HasCob = null;
                    SelectedDependent = null;
                    SelectedBenefit = null;
                    SelectedClinic = null;
                    SelectedServiceType = null;
                }
            }
        }
        /// <summary>
        /// Nullable booleans tell an unanswered question (null) apart from a yes or no.
        /// </summary>
        public bool? HasCob { get; internal set; }
        public bool? UseHcsaForUnpaid { get; set; }
        public bool? CertAndAuth { get; set; }
        public DependentObservable SelectedDependent { get; internal set; }
        public BenefitTypeObservable SelectedBenefit { get; internal set; }
        public bool UserDismissedServiceType { get; internal set; }
        public BenefitCategoryObservable SelectedServiceType { get; internal set; }
        public SubmissionType SubmissionType { get; set; }
        public ClinicObservable SelectedClinic { get; internal set; }
        public bool IsPreviouslyUsedClinic { get; set; }
        public BatchableObservableCollection<ExtendedHealthCareClaimLineObservable> ExtendedHealthCareLineItems { get; set; }
        public BatchableObservableCollection<DrugClaimLineObservable> DrugClaimLineItems { get; set; }
        public BatchableObservableCollection<DentalClaimLineObservable> DentalClaimLineItems { get; set; }
        public List<ClaimReceiptItemObservable> Receipts { get; set; }
        public HealthCareSpendingAccountTopupClaims HcsaClaims { get; internal set; }
        /// <summary>
        /// Initialized so the filter and selection list are never null on a new state, whereas the
        /// line-item collections and Receipts start as null.
        /// </summary>
        public HcsaClaimFilter HcsaFilter { get; internal set; } = new HcsaClaimFilter();
        public List<ClaimObservable> SelectedHcsaClaims { get; set; } = new List<ClaimObservable>();
    }
}
