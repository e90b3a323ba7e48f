/*
 * Holds the resources-home view's text as seventeen [ViewResource] string properties tied to
 * ResourcesHomeViewModel. Each property wraps a private field initialised to an empty string and
 * is written through the inherited SetProperty with the field passed by reference, so reading
 * before assignment yields an empty string. The properties are independent of one another: none is
 * computed from another, and setting one changes only its own field.
 */
using System;
using QuanoLin.Mobile.ViewModels.Resources;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
    public class ResourcesHomeViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Reports ResourcesHomeViewModel as the view model type to the inherited code.
        /// </summary>
        protected override Type ViewModelType => typeof(ResourcesHomeViewModel);

        #region properties
        string _PriorAuthorizationText = "";
        [ViewResource]
        public string PriorAuthorizationText
        {
            get => _PriorAuthorizationText;
            set => SetProperty(ref _PriorAuthorizationText, value);
        }

        string _DrugClaimText = "";
        [ViewResource]
        public string DrugClaimText
        {
            get => _DrugClaimText;
            set => SetProperty(ref _DrugClaimText, value);
        }

        string _EHCClaimText = "";
        [ViewResource]
        public string EHCClaimText
        {
            get => _EHCClaimText;
            set => SetProperty(ref _EHCClaimText, value);
        }

        string _GenericDocumentsText = "";
        [ViewResource]
        public string GenericDocumentsText
        {
            get => _GenericDocumentsText;
            set => SetProperty(ref _GenericDocumentsText, value);
        }

        string _PensionStatementsText = "";
        [ViewResource]
        public string PensionStatementsText
        {
            get => _PensionStatementsText;
            set => SetProperty(ref _PensionStatementsText, value);
        }

        /// <summary>
        /// PensionBookletText and BookletText are two separate strings; assigning one leaves the
        /// other at its own value.
        /// </summary>
        string _PensionBookletText = "";
        [ViewResource]
        public string PensionBookletText
        {
            get => _PensionBookletText;
            set => SetProperty(ref _PensionBookletText, value);
        }

        string _OtherText = "";
        [ViewResource]
        public string OtherText
        {
            get => _OtherText;
            set => SetProperty(ref _OtherText, value);
        }

        string _DentalClaimText = "";
        [ViewResource]
        public string DentalClaimText
        {
            get => _DentalClaimText;
            set => SetProperty(ref _DentalClaimText, value);
        }

        string _SpecialEvaluationText = "";
        [ViewResource]
        public string SpecialEvaluationText
        {
            get => _SpecialEvaluationText;
            set => SetProperty(ref _SpecialEvaluationText, value);
        }

        /// <summary>
        /// BenefitStatement lacks the Text suffix most properties here use, so code referring to it
        /// must use this exact name.
        /// </summary>
        string _BenefitStatement = "";
        [ViewResource]
        public string BenefitStatement
        {
            get => _BenefitStatement;
            set => SetProperty(ref _BenefitStatement, value);
        }

        /// <summary>
        /// CobLink is a plain string like the rest and is stored apart from
        /// CoordinationOfBenefitsText; nothing here checks or parses its contents.
        /// </summary>
        string _CobLink = "";
        [ViewResource]
        public string CobLink
        {
            get => _CobLink;
            set => SetProperty(ref _CobLink, value);
        }

        string _BenefitCardText = "";
        [ViewResource]
        public string BenefitCardText
        {
            get => _BenefitCardText;
            set => SetProperty(ref _BenefitCardText, value);
        }

        string _TravelInformationText = "";
        [ViewResource]
        public string TravelInformationText
        {
            get => _TravelInformationText;
            set => SetProperty(ref _TravelInformationText, value);
        }

        /// <summary>
        /// FAQText is upper-case, unlike FaqLabel in ContactUsViewResources; C# member names are
        /// case-sensitive, so the spelling must match exactly.
        /// </summary>
        string _FAQText = "";
        [ViewResource]
        public string FAQText
        {
            get => _FAQText;
            set => SetProperty(ref _FAQText, value);
        }

        string _BookletText = "";
        [ViewResource]
        public string BookletText
        {
            get => _BookletText;
            set => SetProperty(ref _BookletText, value);
        }

        string _CoordinationOfBenefitsText = "";
        [ViewResource]
        public string CoordinationOfBenefitsText
        {
            get => _CoordinationOfBenefitsText;
            set => SetProperty(ref _CoordinationOfBenefitsText, value);
        }

        string _GettingStartedText = "";
        [ViewResource]
        public string GettingStartedText
        {
            get => _GettingStartedText;
            set => SetProperty(ref _GettingStartedText, value);
        }
        #endregion
    }
}
