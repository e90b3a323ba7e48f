/*
 * Holds the explanation-of-benefit entries shown as reason codes for one claim line.
 * SetReasonCodes wraps the given list in a new bindable collection and replaces any earlier one.
 * The back button is shown so the user can return to the claim lines.
 */
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim;
using SymeFen.Mobile.Core;
using System.Collections.Generic;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class ClaimConfirmationReasonCodesViewModel : ViewModel<ClaimConfirmationReasonCodesViewResources>
    {
        public ClaimConfirmationReasonCodesViewModel()
        {
            this.ShowNavigationBackButton = true;
        }

        private BatchableObservableCollection<Data.Models.SubmitAClaim.ExplanationOfBenefit> _ReasonCodes;
        public BatchableObservableCollection<Data.Models.SubmitAClaim.ExplanationOfBenefit> ReasonCodes
        {
            get => _ReasonCodes;
            set => SetProperty(ref _ReasonCodes, value);
        }

        public void SetReasonCodes(List<Data.Models.SubmitAClaim.ExplanationOfBenefit> reasonCodes)
        {
            // A new collection is built on each call, so a second call replaces the old list
            // rather than adding to it.
            this.ReasonCodes = new BatchableObservableCollection<Data.Models.SubmitAClaim.ExplanationOfBenefit>(reasonCodes);
        }
    }
}
