/*
 * Non-generic base page pairing the coverage home view model with its view resources.
 */
using Plugin.Media.Abstractions;

namespace QuanoLin.Mobile.Views.Coverage
{
    public class CoverageHomeViewXaml : PrinelorContentPage<ViewResources.CoverageHomeViewResources, ViewModels.Coverage.CoverageHomeViewModel>
    {
        public CoverageHomeViewXaml()
        {
        }
    }
}
