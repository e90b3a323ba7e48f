/*
 * Gives TermsView its base page, typed with the terms resources and view model.
 */
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views
{
    public class TermsViewXaml : PrinelorContentPage<TermsViewResources, TermsViewModel>
    {
    }
}
