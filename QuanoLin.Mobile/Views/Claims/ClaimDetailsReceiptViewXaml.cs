/*
 * Declares a page type whose behaviour all comes from PrinelorContentPage, bound to these resource
 * and view-model types.
 */
using SymeFen.Mobile;
using QuanoLin.Mobile;
using QuanoLin.Mobile.ViewModels;
using Xamarin.Forms;
using QuanoLin.Mobile.ViewResources;


namespace QuanoLin.Mobile.Views.Claims
{
    public class ClaimDetailsReceiptViewXaml : PrinelorContentPage<ClaimDetailsReceiptViewResources, ClaimDetailsReceiptViewModel>
    {
        /// <summary>
        /// Adds no setup; the base class's parameterless constructor still runs.
        /// </summary>
        public ClaimDetailsReceiptViewXaml() {}
    }
}
