/*
 * Holds the benefit-card view's text as seventeen [ViewResource] string properties, tied to
 * BenefitCardViewModel through the ViewModelType override. Every property follows one pattern: a
 * private field initialised to an empty string, and a setter that passes that field by reference
 * to the inherited SetProperty. Until a value is assigned, every getter returns an empty string
 * rather than null. The class itself only stores these strings; it formats, combines or checks
 * none of them.
 */
using System;
using QuanoLin.Mobile.ViewModels.Resources;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
    public class BenefitCardViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Reports BenefitCardViewModel as the view model type to the inherited base code, so
        /// changing it changes which view model this resource set is linked to.
        /// </summary>
        protected override Type ViewModelType => typeof(BenefitCardViewModel);

        #region properties
        string _CardTitleText = "";
        [ViewResource]
        public string CardTitleText
        {
            get => _CardTitleText;
            // The field goes to SetProperty by reference so the inherited method can store the new
            // value itself; assigning _CardTitleText directly would skip whatever else SetProperty
            // does.
            set => SetProperty(ref _CardTitleText, value);
        }

        string _DrugText = "";
        [ViewResource]
        public string DrugText
        {
            get => _DrugText;
            set => SetProperty(ref _DrugText, value);
        }

        string _DentalText = "";
        [ViewResource]
        public string DentalText
        {
            get => _DentalText;
            set => SetProperty(ref _DentalText, value);
        }

        string _CarrierText = "";
        [ViewResource]
        public string CarrierText
        {
            get => _CarrierText;
            set => SetProperty(ref _CarrierText, value);
        }

        string _GroupNoText = "";
        [ViewResource]
        public string GroupNoText
        {
            get => _GroupNoText;
            set => SetProperty(ref _GroupNoText, value);
        }

        string _CertificateNoText = "";
        [ViewResource]
        public string CertificateNoText
        {
            get => _CertificateNoText;
            set => SetProperty(ref _CertificateNoText, value);
        }

        string _BenefitsText = "";
        [ViewResource]
        public string BenefitsText
        {
            get => _BenefitsText;
            set => SetProperty(ref _BenefitsText, value);
        }

        string _CoverageText = "";
        [ViewResource]
        public string CoverageText
        {
            get => _CoverageText;
            set => SetProperty(ref _CoverageText, value);
        }

        string _TravelCoveragePeriodText = "";
        [ViewResource]
        public string TravelCoveragePeriodText
        {
            get => _TravelCoveragePeriodText;
            set => SetProperty(ref _TravelCoveragePeriodText, value);
        }

        string _CoveredFamilyMemberText = "";
        [ViewResource]
        public string CoveredFamilyMemberText
        {
            get => _CoveredFamilyMemberText;
            set => SetProperty(ref _CoveredFamilyMemberText, value);
        }

        string _NameText = "";
        [ViewResource]
        public string NameText
        {
            get => _NameText;
            set => SetProperty(ref _NameText, value);
        }

        string _RelationshipText = "";
        [ViewResource]
        public string RelationshipText
        {
            get => _RelationshipText;
            set => SetProperty(ref _RelationshipText, value);
        }

        string _PatientCodeText = "";
        [ViewResource]
        public string PatientCodeText
        {
            get => _PatientCodeText;
            set => SetProperty(ref _PatientCodeText, value);
        }

        /// <summary>
        /// Conditions and ConditionsText are separate fields, so setting one leaves the other at
        /// its own value.
        /// </summary>
        string _Conditions = "";
        [ViewResource]
        public string Conditions
        {
            get => _Conditions;
            set => SetProperty(ref _Conditions, value);
        }

        string _ConditionsText = "";
        [ViewResource]
        public string ConditionsText
        {
            get => _ConditionsText;
            set => SetProperty(ref _ConditionsText, value);
        }

        string _ProviderSupportText = "";
        [ViewResource]
        public string ProviderSupportText
        {
            get => _ProviderSupportText;
            set => SetProperty(ref _ProviderSupportText, value);
        }

        /// <summary>
        /// Like the rest, this property starts as an empty string and changes only when its setter
        /// is called.
        /// </summary>
        string _MemberHelpText = "";
        [ViewResource]
        public string MemberHelpText
        {
            get =>  _MemberHelpText;
            set => SetProperty(ref _MemberHelpText, value);
        }
        #endregion
    }
}
