/*
 * Declares an empty authentication page whose behavior comes wholly from its generic base, typed
 * by these resources and view model.
 */
using QuanoLin.Mobile.ViewModels.Account;
using QuanoLin.Mobile.ViewResources.Account;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Account
{
    public class AuthenticateViewXaml : PrinelorContentPage<AuthenticateViewResources, AuthenticateViewModel>
    {
        /// <summary>
        /// Constructor performs no setup of its own.
        /// </summary>
        public AuthenticateViewXaml()
        {

        }
    }
}
