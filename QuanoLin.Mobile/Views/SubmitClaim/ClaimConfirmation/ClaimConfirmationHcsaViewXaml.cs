/*
 * Declares the HCSA claim confirmation page by closing the generic SubmitClaimContentPage over its
 * view resources and view model types.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.ClaimConfirmation;

using QuanoLin.Mobile.ViewResources.SubmitClaim.ClaimConfirmation;

using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Microsoft.AppCenter.Crashes;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation
{
    public class ClaimConfirmationHcsaViewXaml : 
        SubmitClaimContentPage<HcsaConfirmationViewResources, HcsaConfirmationViewModel>
    {
        /// <summary>
        /// Empty constructor, so any page behaviour comes from the base page.
        /// </summary>
        public ClaimConfirmationHcsaViewXaml()
        {
        }
    }
}
