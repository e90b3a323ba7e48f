using Plugin.Media.Abstractions;
using QuanoLin.Mobile.Views.Coverage.ChooseFile;

namespace QuanoLin.Mobile.Views.Coverage
{
    public class CoverageHomeViewXaml : PrinelorContentPage<ViewResources.CoverageHomeViewResources, ViewModels.Coverage.CoverageHomeViewModel>
    {
        public CoverageHomeViewXaml()
        {
        }
    }
}
