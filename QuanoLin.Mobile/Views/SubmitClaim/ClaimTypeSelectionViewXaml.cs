/*
 * Gives the claim type selection view a non-generic base class that fixes its page base to its
 * view resources and view model types.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
	public class ClaimTypeSelectionViewXaml : SubmitClaimContentPage<ClaimTypeSelectionViewResources, ClaimTypeSelectionViewModel>
	{
		public ClaimTypeSelectionViewXaml() : base() { }
	}
}
