/*
 * Defines a content page with no logic of its own, passing a resources type and a view model type
 * to its generic base class.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SymeFen.Mobile.Controls;
using QuanoLin.Mobile.ViewResources.Account;
using QuanoLin.Mobile.ViewModels.Account;
using QuanoLin.Data.Models;

namespace QuanoLin.Mobile.Views.Account
{
    public class UpdateBankingViewXaml
        : PrinelorContentPage<UpdateBankingViewResources, UpdateBankingViewModel>
    {
        public UpdateBankingViewXaml()
        {
        }
    }
}
