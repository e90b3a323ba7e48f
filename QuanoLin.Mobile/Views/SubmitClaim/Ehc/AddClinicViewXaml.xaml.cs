/*
 * Declares a page type that passes its resource and view model types to a generic base page and
 * adds no behaviour.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    public class AddClinicViewXaml : PrinelorContentPage<AddClinicViewResources, AddClinicViewModel>
    {
        /// <summary>
        /// Runs only the implicit parameterless base constructor.
        /// </summary>
        public AddClinicViewXaml()
        {
        }
    }
}
