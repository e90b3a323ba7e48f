/*
 * Inherits every carry-forward balance caption unchanged and only redirects the view model type to
 * CarryForwardExpenseViewModel.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa
{
    public class CarryForwardExpenseViewResources : CarryForwardBalanceViewResources
    {
        protected override System.Type ViewModelType => typeof(CarryForwardExpenseViewModel);
    }
}
