/*
 * Reuses every HcsaViewResources caption and binds them to UseItLoseItViewModel.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa
{
    public class UseItLoseItViewResources : HcsaViewResources
    {
        protected override System.Type ViewModelType => typeof(UseItLoseItViewModel);
    }
}
