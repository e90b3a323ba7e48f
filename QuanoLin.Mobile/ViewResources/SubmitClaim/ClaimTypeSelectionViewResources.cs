/*
 * Supplies the two button captions for the claim type selection screen: one for submitting a claim
 * and one for Hcsa. It also has the next and back captions inherited from
 * SubmitClaimViewResources.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class ClaimTypeSelectionViewResources : SubmitClaimViewResources
    {
        /// <summary>
        /// Links these captions to ClaimTypeSelectionViewModel.
        /// </summary>
        protected override System.Type ViewModelType => typeof(ClaimTypeSelectionViewModel);

        private string _SubmitClaimButtonText = "";
        [ViewResource]
        public string SubmitClaimButtonText
        {
            get { return _SubmitClaimButtonText; }
            set { SetProperty(ref _SubmitClaimButtonText, value); }
        }

        private string _HcsaButtonText = "";
        [ViewResource]
        public string HcsaButtonText
        {
            get { return _HcsaButtonText; }
            set { SetProperty(ref _HcsaButtonText, value); }
        }
    }
}
