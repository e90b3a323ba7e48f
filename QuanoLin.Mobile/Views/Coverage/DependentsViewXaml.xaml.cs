/*
 * Closes the generic PrinelorContentPage base over the dependents resources and view model types,
 * adding no logic.
 */
using QuanoLin.Mobile.ViewModels.Coverage;

using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{
    public class DependentsViewXaml : PrinelorContentPage<ViewResources.DependentsViewResources, DependentsViewModel>
    {
        /// <summary>
        /// Empty body, so any setup runs in the base class's parameterless constructor.
        /// </summary>
        public DependentsViewXaml()
        {
        }
    }
}
