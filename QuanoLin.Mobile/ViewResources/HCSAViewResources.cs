/*
 * Holds the text for HCSAViewModel as eight ViewResource properties. Each wraps a private field
 * that starts as "" and is written through SetProperty. Names such as CarriedFowardBalanceText
 * appear exactly as written and must stay matched between each property and its field.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class HCSAViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// This returns HCSAViewModel as the type these strings belong to.
        /// </summary>
        protected override Type ViewModelType => typeof(HCSAViewModel);
        #region Member Variables

        // Page: Coverage
        [ViewResource] public string BenefitPeriodText { get => _BenefitPeriodText; set => SetProperty(ref _BenefitPeriodText, value); }
        /// <summary>
        /// The helper text sits next to BenefitPeriodText, and each has its own field.
        /// </summary>
        [ViewResource] public string BenefitPeriodHelperText { get => _BenefitPeriodHelperText; set => SetProperty(ref _BenefitPeriodHelperText, value); }
        [ViewResource] public string AvailableText { get => _AvailableText; set => SetProperty(ref _AvailableText, value); }
        [ViewResource] public string SpentText { get => _SpentText; set => SetProperty(ref _SpentText, value); }
        [ViewResource] public string HCSASummaryText { get => _HCSASummaryText; set => SetProperty(ref _HCSASummaryText, value); }
        [ViewResource] public string AllocationAmountText { get => _AllocationAmountText; set => SetProperty(ref _AllocationAmountText, value); }
        /// <summary>
        /// Renaming this property would touch only this class, since its field is private.
        /// </summary>
        [ViewResource] public string CarriedFowardBalanceText { get => _CarriedFowardBalanceText; set => SetProperty(ref _CarriedFowardBalanceText, value); }
        [ViewResource] public string ViewClaimdHistoryButton { get => _ViewClaimdHistoryButton; set => SetProperty(ref _ViewClaimdHistoryButton, value); }
        #endregion

        #region Members (Assigned)
        // Page: Coverage
        private string _BenefitPeriodText = "";
        /// <summary>
        /// Every field starts as an empty string, so the labels read as blank rather than null
        /// until they are set.
        /// </summary>
        private string _BenefitPeriodHelperText = "";
        private string _AvailableText = "";
        private string _SpentText = "";
        private string _HCSASummaryText = "";
        private string _AllocationAmountText = "";
        private string _CarriedFowardBalanceText = "";
        private string _ViewClaimdHistoryButton = "";
        #endregion
    }
}
