/*
 * Page with no members of its own; the base class is given its resource and view-model types.
 */
using QuanoLin.Mobile.ViewModels.Settings;
using QuanoLin.Mobile.ViewResources;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Views.Settings
{
    public class FaqItemsViewXaml : PrinelorContentPage<FaqItemsViewResources, FaqItemsViewModel>
    {
        public FaqItemsViewXaml()
        {
        }
    }
}
