/*
 * Holds the single agree-button caption for the member responsibilities screen and binds it to
 * MemberResponsibilitiesViewModel. It derives from the core ViewResources, so no next or back
 * captions are added.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class MemberResponsibilitiesViewResources : SymeFen.Mobile.Core.ViewResources
    {
        protected override System.Type ViewModelType => typeof(MemberResponsibilitiesViewModel);

        private string _AgreeButtonText = "";
        [ViewResource]
        public string AgreeButtonText
        {
            get { return _AgreeButtonText; }
            set { SetProperty(ref _AgreeButtonText, value); }
        }
    }
}
