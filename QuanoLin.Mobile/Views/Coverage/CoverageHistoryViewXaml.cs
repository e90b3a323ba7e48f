/*
 * Gives the coverage history page a non-generic base that fixes its resources and view model
 * types.
 */
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Coverage
{
    public class CoverageHistoryViewXaml : PrinelorContentPage<CoverageHistoryViewResources, CoverageHistoryViewModel>
    {
        public CoverageHistoryViewXaml()
        {

        }

    }
}
