/*
 * Reuses every ExpensesViewResources caption and binds them to DentalExpensesViewModel.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class DentalExpensesViewResources : ExpensesViewResources
    {
        protected override System.Type ViewModelType => typeof(DentalExpensesViewModel);
    }
}
