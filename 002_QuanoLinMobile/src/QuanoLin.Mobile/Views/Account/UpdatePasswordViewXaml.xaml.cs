using QuanoLin.Data.Models.Responses.Account;
using QuanoLin.Mobile.ViewResources.Account;
using QuanoLin.Mobile.ViewModels.Account;


using Xamarin.Forms;

using QuanoLin.Mobile.Resources;
using QuanoLin.Mobile.Services;
using QuanoLin.Mobile.State;

using QuanoLin.Data.Models.Requests.Account;
using QuanoLin.Mobile.Views.Landing;
using QuanoLin.Mobile.System.Logger;
using QuanoLin.Mobile.ApiServices;


using SymeFen.Mobile.Core.Helpers;

namespace QuanoLin.Mobile.Views.Account
{
    public class UpdatePasswordViewXaml : PrinelorContentPage<UpdatePasswordViewResources, UpdatePasswordViewModel>
    {     

        #region Constructor
        public UpdatePasswordViewXaml()
        {        

        }
       
        #endregion Constructor
      
       
    }
}
