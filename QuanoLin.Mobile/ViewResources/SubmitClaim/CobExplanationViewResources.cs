/*
 * Captions for the COB explanation screen: default body content and a done button. It derives
 * directly from the core ViewResources, not from SubmitClaimViewResources, so it gets no next or
 * back captions from that class's LoadResources.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class CobExplanationViewResources : SymeFen.Mobile.Core.ViewResources
    {
        protected override System.Type ViewModelType => typeof(CobExplanationViewModel);

        private string _DefaultCobContent = "";
        [ViewResource]
        public string DefaultCobContent
        {
            get { return _DefaultCobContent; }
            set { SetProperty(ref _DefaultCobContent, value); }
        }

        private string _DoneButtonText = "";
        [ViewResource]
        public string DoneButtonText
        {
            get { return _DoneButtonText; }
            set { SetProperty(ref _DoneButtonText, value); }
        }
    }
}
