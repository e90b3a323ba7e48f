/*
 * Declares a page that adds no members of its own and gets all its behaviour from
 * SubmitClaimContentPage with these resource and view model types.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    public class ServiceTypeSelectionViewXaml : SubmitClaimContentPage<ServiceTypeSelectionViewResources, ServiceTypeSelectionViewModel>
    {
        /// <summary>
        /// Only runs the base class's parameterless constructor.
        /// </summary>
        public ServiceTypeSelectionViewXaml()
        {
        }
    }
}
