/*
 * Closes the shared submit-claim content page over the submission type selection resources and
 * view model, adding no members beyond a constructor.
 */
namespace QuanoLin.Mobile.Views.SubmitClaim
{
    using QuanoLin.Mobile.ViewModels.SubmitClaim;
    using QuanoLin.Mobile.ViewResources.SubmitClaim;

    /// <summary>
    /// Submission Type Selection view XAML
    /// </summary>
    public class SubmissionTypeSelectionViewXaml
        : SubmitClaimContentPage<SubmissionTypeSelectionViewResources, SubmissionTypeSelectionViewModel>
    {
        /// <summary>
        /// Only calls the base constructor, so any page setup comes from the base class.
        /// </summary>
        public SubmissionTypeSelectionViewXaml()
            : base()
        {
        }
    }
}
