/*
 * Declares the password-update page by passing UpdatePasswordViewResources and
 * UpdatePasswordViewModel as type arguments to PrinelorContentPage, adding no members of its own.
 */
using QuanoLin.Mobile.ViewResources.Account;
using QuanoLin.Mobile.ViewModels.Account;


using Xamarin.Forms;

using QuanoLin.Mobile.Services;



using SymeFen.Mobile.Core.Helpers;

namespace QuanoLin.Mobile.Views.Account
{
    public class UpdatePasswordViewXaml : PrinelorContentPage<UpdatePasswordViewResources, UpdatePasswordViewModel>
    {     

        #region Constructor
        /// <summary>
        /// The body is empty, so any setup comes from the implicitly called parameterless base
        /// constructor.
        /// </summary>
        public UpdatePasswordViewXaml()
        {        

        }
       
        #endregion Constructor
      
       
    }
}
