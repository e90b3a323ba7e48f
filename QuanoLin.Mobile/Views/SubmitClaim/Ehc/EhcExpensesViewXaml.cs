/*
 * Closes the generic expenses page over the Ehc resources and view model types, adding no
 * behaviour of its own.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    public class EhcExpensesViewXaml : ExpensesContentPage<EhcExpensesViewResources, EhcExpensesViewModel>
    {
        /// <summary>
        /// Does nothing itself; only the base page's parameterless constructor runs.
        /// </summary>
        public EhcExpensesViewXaml()
        {
        }
    }
}
