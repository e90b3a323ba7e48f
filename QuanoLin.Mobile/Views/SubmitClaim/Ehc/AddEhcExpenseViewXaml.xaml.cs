/*
 * Declares a page that hands AddEhcExpenseViewResources and AddEhcExpenseViewModel to its generic
 * base page as type arguments and adds no behaviour of its own.
 */
using Xamarin.Forms;

using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    public class AddEhcExpenseViewXaml : PrinelorContentPage<
        AddEhcExpenseViewResources, AddEhcExpenseViewModel>
    {
        #region Constructor(s) ...
        /// <summary>
        /// The body is empty, so any setup comes from the base class constructor.
        /// </summary>
        public AddEhcExpenseViewXaml()
        {
        }
        #endregion
    }
}
