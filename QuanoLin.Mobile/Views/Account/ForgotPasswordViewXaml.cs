/*
 * Declares a non-generic page type that binds the generic PrinelorContentPage to the
 * forgot-password resources and view model, with an empty constructor.
 */
namespace QuanoLin.Mobile.Views.Account
{
    using QuanoLin.Mobile.ViewModels.Account;
    using QuanoLin.Mobile.ViewResources.Account;
    using SymeFen.Mobile.Controls;
    using Xamarin.Forms;

    public class ForgotPasswordViewXaml : PrinelorContentPage<ForgotPasswordViewResources, ForgotPasswordViewModel>
    {
        public ForgotPasswordViewXaml()
        {
            
        }
    }
}
