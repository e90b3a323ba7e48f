/*
 * Pairs ClaimConfirmationReasonCodesViewModel with the claim-flow resource base and adds no
 * strings of its own.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class ClaimConfirmationReasonCodesViewResources : SubmitClaimViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.SubmitClaim.ClaimConfirmationReasonCodesViewModel);
    }
}
