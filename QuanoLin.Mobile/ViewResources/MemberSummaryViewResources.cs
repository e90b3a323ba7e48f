/*
 * Holds the strings for MemberSummaryViewModel in groups for banking, dates, profile and contact,
 * and policy labels. Each public property carries the ViewResource attribute and is backed by its
 * own private field. Every setter passes that field by ref to the base class's SetProperty. Every
 * field starts as "", so a getter returns an empty string rather than null until a value is set.
 * BirthDateText and StatusLabel repeat names from other classes, but their values are kept here
 * and never shared.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class MemberSummaryViewResources : SymeFen.Mobile.Core.ViewResources
    { 
        /// <summary>
        /// This is the link that ties these strings to MemberSummaryViewModel.
        /// </summary>
        protected override Type ViewModelType => typeof(MemberSummaryViewModel);
 
        #region Member Variables
        /// <summary>
        /// The banking group has one heading string and three number labels, and each is set on its
        /// own.
        /// </summary>
        [ViewResource] public string BankingText { get => _BankingText; set => SetProperty(ref _BankingText, value); }
        [ViewResource] public string TransitNumberText { get => _TransitNumberText; set => SetProperty(ref _TransitNumberText, value); }
        [ViewResource] public string InstitutionNumberText { get => _InstitutionNumberText; set => SetProperty(ref _InstitutionNumberText, value); }
        [ViewResource] public string AccountNumberText { get => _AccountNumberText; set => SetProperty(ref _AccountNumberText, value); }

        /// <summary>
        /// These date labels are separate from the coverage date labels in the benefits classes,
        /// even where the meaning overlaps.
        /// </summary>
        [ViewResource] public string BirthDateText { get => _BirthDateText; set => SetProperty(ref _BirthDateText, value); }
        [ViewResource] public string HireDateText { get => _HireDateText; set => SetProperty(ref _HireDateText, value); }
        [ViewResource] public string CoverageExpiryDateText { get => _CoverageExpiryDateText; set => SetProperty(ref _CoverageExpiryDateText, value); }
        [ViewResource] public string CoverageEffectiveDateText { get => _CoverageEffectiveDateText; set => SetProperty(ref _CoverageEffectiveDateText, value); }

        /// <summary>
        /// These are the section titles for the profile and contact areas, followed by the contact
        /// field labels.
        /// </summary>
        [ViewResource] public string MemberProfileSectionTitle { get => _MemberProfileSectionTitle; set => SetProperty(ref _MemberProfileSectionTitle, value); }
        [ViewResource] public string ContactNAddressSectionTitle { get => _ContactNAddressSectionTitle; set => SetProperty(ref _ContactNAddressSectionTitle, value); }
        [ViewResource] public string AddressText { get => _AddressText; set => SetProperty(ref _AddressText, value); }
        [ViewResource] public string PhoneText { get => _PhoneText; set => SetProperty(ref _PhoneText, value); }
        [ViewResource] public string EmailText { get => _EmailText; set => SetProperty(ref _EmailText, value); }
        /// <summary>
        /// This label for the dependents button lives with the member summary strings, not in
        /// DependentsViewResources.
        /// </summary>
        [ViewResource] public string ViewDependentsButtonLabel { get => _ViewDependentsButtonLabel; set => SetProperty(ref _ViewDependentsButtonLabel, value); }

        /// <summary>
        /// These are the policy, certificate and status labels, with StatusLabel backed by a field
        /// in this class alone.
        /// </summary>
        [ViewResource] public string PolicyNumberLabel { get => _PolicyNumberLabel; set => SetProperty(ref _PolicyNumberLabel, value); }
        [ViewResource] public string CertificateNumberLabel { get => _CertificateNumberLabel; set => SetProperty(ref _CertificateNumberLabel, value); }
        [ViewResource] public string StatusLabel { get => _StatusLabel; set => SetProperty(ref _StatusLabel, value); }

        #endregion

        #region Members (Assigned)
        /// <summary>
        /// The fields follow the same groups and order as the properties.
        /// </summary>
        private string _BankingText = "";
        private string _TransitNumberText = "";
        private string _InstitutionNumberText = "";
        private string _AccountNumberText = "";

        /// <summary>
        /// As with the other fields, the date label fields start out empty.
        /// </summary>
        private string _BirthDateText = "";
        private string _HireDateText = "";
        private string _CoverageExpiryDateText = "";
        private string _CoverageEffectiveDateText = "";

        private string _MemberProfileSectionTitle = "";
        private string _ContactNAddressSectionTitle = "";
        private string _AddressText = "";
        private string _PhoneText = "";
        private string _EmailText = "";
        private string _ViewDependentsButtonLabel = "";

        private string _PolicyNumberLabel = "";
        private string _CertificateNumberLabel = "";
        private string _StatusLabel = "";
        #endregion
        
    }
}
