/*
 * Declares a claim-submission page bound to the practitioner-selection resources and view model,
 * adding no behaviour of its own.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    public class PractitionerSelectionViewXaml : SubmitClaimContentPage<PractitionerSelectionViewResources, PractitionerSelectionViewModel>
    {
        public PractitionerSelectionViewXaml()
        {
        }
    }
}
