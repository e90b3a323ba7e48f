/*
 * Empty subclass that fixes SubmitClaimContentPage's type arguments to the claimant selection
 * resources and view model, giving the XAML-backed page a non-generic class to derive from.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public class ClaimantSelectionViewXaml : SubmitClaimContentPage<ClaimantSelectionViewResources, ClaimantSelectionViewModel>
    {
        public ClaimantSelectionViewXaml()
        {
        }
    }
   
}
