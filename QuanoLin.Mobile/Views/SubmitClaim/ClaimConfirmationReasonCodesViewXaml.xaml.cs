/*
 * Declares a page type that supplies its resources type and view model type as generic arguments
 * to PrinelorContentPage, adding no members of its own.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core.DataBinding;
using SymeFen.Mobile.Core.Logger;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public class ClaimConfirmationReasonCodesViewXaml : PrinelorContentPage<ClaimConfirmationReasonCodesViewResources, ClaimConfirmationReasonCodesViewModel>
    {
        /// <summary>
        /// The body is empty, so constructing the page runs only the base class's parameterless
        /// constructor.
        /// </summary>
        public ClaimConfirmationReasonCodesViewXaml()
        {
        }
    }
}
