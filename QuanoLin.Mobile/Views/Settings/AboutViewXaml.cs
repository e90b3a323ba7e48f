/*
 * Pairs AboutViewResources with AboutViewModel through the generic base page and adds no logic of
 * its own.
 */
using QuanoLin.Mobile.ViewModels.Settings;
using QuanoLin.Mobile.ViewResources;

namespace QuanoLin.Mobile.Views.Settings
{
    public class AboutViewXaml : PrinelorContentPage<AboutViewResources, AboutViewModel>
    {
        public AboutViewXaml()
        {
        }
    }
}
