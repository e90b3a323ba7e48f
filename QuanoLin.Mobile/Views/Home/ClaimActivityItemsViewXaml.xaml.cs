/*
 * Declares a page supplying the claim activity items resources and view model as the generic base
 * page's type arguments.
 */
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Home
{
    public class
        ClaimActivityItemsViewXaml : PrinelorContentPage<ClaimActivityItemsViewResources, ClaimActivityItemsViewModel>
    {
        /// <summary>
        /// Empty body, so all construction work comes from the base class's parameterless
        /// constructor.
        /// </summary>
        public ClaimActivityItemsViewXaml()
        {
        }
    }
}
