/*
 * Defines a content page that binds AcceptTermsViewResources to AcceptTermsViewModel through the
 * generic base page.
 */
using QuanoLin.Mobile.ViewModels.Account;
using QuanoLin.Mobile.ViewResources.Account;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Account
{
    public class AcceptTermsViewXaml : PrinelorContentPage<AcceptTermsViewResources, AcceptTermsViewModel>
    {
        /// <summary>
        /// Adds no setup beyond the base constructor.
        /// </summary>
        public AcceptTermsViewXaml()
        {
        }
    }
}
