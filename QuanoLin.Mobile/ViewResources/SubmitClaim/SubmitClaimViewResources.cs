/*
 * Abstract base for the submit-claim resource classes that derive from it. It adds next and back
 * captions and overrides LoadResources to fill them from common fields after the core load has
 * run.
 */
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public abstract class SubmitClaimViewResources : SymeFen.Mobile.Core.ViewResources
    {
        private string _NextButtonText = "";
        [ViewResource]
        public string NextButtonText
        {
            get { return _NextButtonText; }
            set { SetProperty(ref _NextButtonText, value); }
        }

        private string _BackButtonText = "";
        [ViewResource]
        public string BackButtonText
        {
            get { return _BackButtonText; }
            set { SetProperty(ref _BackButtonText, value); }
        }

        public override void LoadResources()
        {
            base.LoadResources();
            // Assigned after base.LoadResources, so if the core load writes either property, these
            // common-field values are the ones that remain.
            NextButtonText = GetCommonField("submitClaim_NextButtonText");
            BackButtonText = GetCommonField("submitClaim_BackButtonText");
        }
    }
}
