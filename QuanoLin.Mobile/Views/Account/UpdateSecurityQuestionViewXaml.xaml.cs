/*
 * Defines a page for updating a security question by pairing its view resources and view model as
 * type arguments of a generic content page base.
 */
using QuanoLin.Mobile.ViewModels.Account;
using QuanoLin.Mobile.ViewResources.Account;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Common;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
    public class UpdateSecurityQuestionViewXaml : PrinelorContentPage<UpdateSecurityQuestionViewResources, UpdateSecurityQuestionViewModel>
    {
        /// <summary>
        /// The constructor body is empty, so any setup comes from the base class constructor, which
        /// the language runs first.
        /// </summary>
        public UpdateSecurityQuestionViewXaml()
        {
        }
    }
}
