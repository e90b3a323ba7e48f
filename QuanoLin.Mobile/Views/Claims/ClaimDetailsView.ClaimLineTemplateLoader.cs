/*
 * Nests in ClaimDetailsView a loader whose LoadDataTemplate returns whatever LoadClaimItemTemplate
 * gives on the view held in root, so root must be set before that call.
 */
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Claims
{
    public partial class ClaimDetailsView
    {
        private ListView claimlineList;

        private class ClaimLineTemplateLoader
        {
            public object[] parentValues;

            public ClaimDetailsView root;

            public object LoadDataTemplate()
            {
                return root.LoadClaimItemTemplate();
            }
        }
    }
}
