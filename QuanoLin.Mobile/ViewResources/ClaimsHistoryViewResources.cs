/*
 * Gives ClaimsHistoryViewModel its text strings as ViewResource properties. Each property keeps
 * its value in a private field that starts as "" and is written only through SetProperty.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class ClaimsHistoryViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// This ties the strings below to ClaimsHistoryViewModel.
        /// </summary>
        protected override Type ViewModelType => typeof(ClaimsHistoryViewModel);
        #region Member Variables

        // Page: ClaimsHistory
        [ViewResource] public string ClaimNumberText { get => _ClaimNumberText; set => SetProperty(ref _ClaimNumberText, value); }
        /// <summary>
        /// The processed date and service date labels are separate strings, so each can be worded
        /// on its own.
        /// </summary>
        [ViewResource] public string ProcessedDateText { get => _ProcessedDateText; set => SetProperty(ref _ProcessedDateText, value); }
        [ViewResource] public string DateOfServiceText { get => _DateOfServiceText; set => SetProperty(ref _DateOfServiceText, value); }
        [ViewResource] public string StatusText { get => _StatusText; set => SetProperty(ref _StatusText, value); }
        [ViewResource] public string AmountPaidText { get => _AmountPaidText; set => SetProperty(ref _AmountPaidText, value); }
        [ViewResource] public string BenefitText { get => _BenefitText; set => SetProperty(ref _BenefitText, value); }
        #endregion

        #region Members (Assigned)
        /// <summary>
        /// The empty initial values stand in until real text is set through the properties.
        /// </summary>
        private string _ClaimNumberText = "";
        private string _ProcessedDateText = "";
        private string _DateOfServiceText = "";
        private string _StatusText = "";
        private string _AmountPaidText = "";
        private string _BenefitText = "";

        #endregion

    }
}
