/*
 * Declares a claim page that binds the carry-forward balance resources and view model through the
 * generic base page, without a footer grid.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
    public class CarryForwardBalanceViewXaml : ClaimContentPage<CarryForwardBalanceViewResources, CarryForwardBalanceViewModel>
    {
        /// <summary>
        /// Null replaces any footer grid the base page would provide.
        /// </summary>
        internal override Xamarin.Forms.Grid Footer => null;

        public CarryForwardBalanceViewXaml()
        {
        }
    }
}
