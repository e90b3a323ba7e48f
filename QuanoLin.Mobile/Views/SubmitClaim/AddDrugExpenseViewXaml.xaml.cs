/*
 * Declares a page for adding a drug expense. Its generic base receives the expense resources and
 * view model types, and the page adds no behaviour of its own.
 */
using SymeFen.Mobile.Controls.Core;

using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;

using MonkeyCache;
using Xamarin.Forms;
using SymeFen.Mobile.Core;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public class AddDrugExpenseViewXaml : PrinelorContentPage<AddDrugExpenseViewResources, AddDrugExpenseViewModel>
    {
        /// <summary>
        /// The constructor body is empty, so only the base class constructor does any work.
        /// </summary>
        public AddDrugExpenseViewXaml()
        {
        }
    }
}
