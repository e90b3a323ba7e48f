/*
 * Collects the four strings shared by claim confirmation screens: a section heading and three
 * button labels. The class is abstract and leaves ViewModelType to concrete subclasses such as
 * ClaimConfirmationViewResources, which set the view model pairing.
 */
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public abstract class ClaimConfirmationBaseViewResources : SubmitClaimViewResources
    {
        /// <summary>
        /// Fields with no access modifier are private in C#, the same as the explicitly private
        /// fields in the settings class.
        /// </summary>
        string _ClaimSectionText = "";

        [ViewResource]
        public string ClaimSectionText
        {
            get { return _ClaimSectionText; }
            set { this.SetProperty(ref _ClaimSectionText, value); }
        }

        string _ClaimsButtonText = "";

        [ViewResource]
        public string ClaimsButtonText
        {
            get { return _ClaimsButtonText; }
            set { this.SetProperty(ref _ClaimsButtonText, value); }
        }

        string _EmailConfirmationButtonText = "";

        [ViewResource]
        public string EmailConfirmationButtonText
        {
            get { return _EmailConfirmationButtonText; }
            set { this.SetProperty(ref _EmailConfirmationButtonText, value); }
        }

        string _SubmitAgainButtonText = "";

        [ViewResource]
        public string SubmitAgainButtonText
        {
            get { return _SubmitAgainButtonText; }
            set { this.SetProperty(ref _SubmitAgainButtonText, value); }
        }
    }
}
