/*
 * Home page whose resources and view model types are fixed by the generic base page; its
 * constructor adds nothing.
 */
using QuanoLin.Mobile.Controls;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;
using Xamarin.Forms.SymeFen;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Home
{
    public class HomeViewXaml : PrinelorContentPage<HomeViewResources, HomeViewModel>
    {
        public HomeViewXaml()
        {
        }
    }
}
