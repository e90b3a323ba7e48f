/*
 * Supplies a ClaimContentPage base typed with UseItLoseItViewResources and UseItLoseItViewModel,
 * whose Footer override returns null instead of a Grid.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
    public class UseItLoseItViewXaml : ClaimContentPage<UseItLoseItViewResources, UseItLoseItViewModel>
    {
        internal override Xamarin.Forms.Grid Footer => null;

        public UseItLoseItViewXaml()
        {
        }
    }
}
