/*
 * Base type for the drug expenses page; it ties the shared expenses page to the drug-expense view
 * resources and view model and adds nothing of its own.
 */
#region Using Directives

using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public class DrugExpensesViewXaml : ExpensesContentPage<DrugExpensesViewResources, DrugExpensesViewModel>
    {
        public DrugExpensesViewXaml()
        {
        }
    }
}
