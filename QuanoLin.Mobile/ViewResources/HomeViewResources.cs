/*
 * Holds the home view's text as ten [ViewResource] string properties tied to HomeViewModel. Each
 * is backed by a private field that starts as an empty string and is written through the inherited
 * SetProperty with the field passed by reference. ToText and TotalPensionContributionText share
 * their names with properties in other resource classes, but each class keeps its own fields.
 */
using System;
using QuanoLin.Mobile.ViewModels;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources
{
    public class HomeViewResources: SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Reports HomeViewModel as the view model type to the inherited code.
        /// </summary>
        protected override Type ViewModelType => typeof(HomeViewModel);

        #region properties
        string _SubmitButtonText = "";
        [ViewResource]
        public string SubmitButtonText
        {
            get => _SubmitButtonText;
            set => SetProperty(ref _SubmitButtonText, value);
        }

        string _ClaimActivityText = "";
        [ViewResource]
        public string ClaimActivityText
        {
            get => _ClaimActivityText;
            set => SetProperty(ref _ClaimActivityText, value);
        }

        string _HcsaText = "";
        [ViewResource]
        public string HcsaText
        {
            get => _HcsaText;
            set => SetProperty(ref _HcsaText, value);
        }

        string _BenefitPeriodTitle = "";
        [ViewResource]
        public string BenefitPeriodTitle
        {
            get => _BenefitPeriodTitle;
            set => SetProperty(ref _BenefitPeriodTitle, value);
        }

        string _BenefitTotalPaidText = "";
        [ViewResource]
        public string BenefitTotalPaidText
        {
            get => _BenefitTotalPaidText;
            set => SetProperty(ref _BenefitTotalPaidText, value);
        }

        string _BenefitPaidText = "";
        [ViewResource]
        public string BenefitPaidText
        {
            get => _BenefitPaidText;
            set => SetProperty(ref _BenefitPaidText, value);
        }

        /// <summary>
        /// BenefitPaidEmptyText and BenefitPaidEmptyText2 are two independent strings; setting one
        /// does not fill the other.
        /// </summary>
        string _BenefitPaidEmptyText = "";
        [ViewResource]
        public string BenefitPaidEmptyText
        {
            get => _BenefitPaidEmptyText;
            set => SetProperty(ref _BenefitPaidEmptyText, value);
        }

        string _BenefitPaidEmptyText2 = "";
        [ViewResource]
        public string BenefitPaidEmptyText2
        {
            get => _BenefitPaidEmptyText2;
            set => SetProperty(ref _BenefitPaidEmptyText2, value);
        }

        string _TotalPensionContributionText = "";
        [ViewResource]
        public string TotalPensionContributionText
        {
            get => _TotalPensionContributionText;
            set => SetProperty(ref _TotalPensionContributionText, value);
        }

        /// <summary>
        /// ToText here is separate from UnitMaxViewResources.ToText; each class has its own field,
        /// so a value set on one does not appear on the other.
        /// </summary>
        string _ToText = "";
        [ViewResource]
        public string ToText
        {
            get => _ToText;
            set => SetProperty(ref _ToText, value);
        }

        #endregion
    }
}
