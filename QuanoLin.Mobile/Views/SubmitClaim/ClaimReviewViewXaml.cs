/*
 * A non-generic submit-claim page base for the review resources and view model, which
 * ClaimReviewView derives from.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public class ClaimReviewViewXaml : SubmitClaimContentPage<ClaimReviewViewResources, ClaimReviewViewModel>
    {
    }
}
