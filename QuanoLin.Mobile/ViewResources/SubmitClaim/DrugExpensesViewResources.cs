/*
 * Reuses every ExpensesViewResources caption and binds them to DrugExpensesViewModel.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class DrugExpensesViewResources : ExpensesViewResources
    {
        protected override System.Type ViewModelType => typeof(DrugExpensesViewModel);
    }
}
