/*
 * Provides four claim summary labels for the HCSA confirmation lines: reference number, submitted
 * amount, total paid and HCSA total paid. The class is paired with HcsaConfirmationLinesViewModel
 * from the ClaimConfirmation namespace.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    /// <summary>
    /// Derives straight from the core ViewResources rather than SubmitClaimViewResources, so
    /// nothing the claim-flow base adds is present here, unlike the other classes in this
    /// namespace.
    /// </summary>
    public class HcsaConfirmationLinesViewResources : SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.SubmitClaim.ClaimConfirmation.HcsaConfirmationLinesViewModel);

        /// <summary>
        /// These four names match properties in ClaimConfirmationViewResources, but the
        /// declarations are separate, so setting one class leaves the other unchanged.
        /// </summary>
        string _ClaimReferenceNumberText = "";

        [ViewResource]
        public string ClaimReferenceNumberText
        {
            get { return _ClaimReferenceNumberText; }
            set { this.SetProperty(ref _ClaimReferenceNumberText, value); }
        }

        string _ClaimSubmittedAmountText = "";

        [ViewResource]
        public string ClaimSubmittedAmountText
        {
            get { return _ClaimSubmittedAmountText; }
            set { this.SetProperty(ref _ClaimSubmittedAmountText, value); }
        }

        string _ClaimTotalPaidText = "";

        [ViewResource]
        public string ClaimTotalPaidText
        {
            get { return _ClaimTotalPaidText; }
            set { this.SetProperty(ref _ClaimTotalPaidText, value); }
        }

        string _ClaimTotalPaidHCSAText = "";

        [ViewResource]
        public string ClaimTotalPaidHCSAText
        {
            get { return _ClaimTotalPaidHCSAText; }
            set { this.SetProperty(ref _ClaimTotalPaidHCSAText, value); }
        }
    }
}
