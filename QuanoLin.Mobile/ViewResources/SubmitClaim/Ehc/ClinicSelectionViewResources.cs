/*
 * Captions for the clinic selection screen: an add button, headings for the previous-clinic and
 * new-clinic sections, and a no-clinic-available message. The next and back captions come from
 * SubmitClaimViewResources.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc
{
    public class ClinicSelectionViewResources : SubmitClaimViewResources
    {
        /// <summary>
        /// Links these captions to ClinicSelectionViewModel.
        /// </summary>
        protected override System.Type ViewModelType => typeof(ClinicSelectionViewModel);

        private string _AddButtonText = "";
        [ViewResource]
        public string AddButtonText
        {
            get { return _AddButtonText; }
            set { SetProperty(ref _AddButtonText, value); }
        }

        private string _PreviousClinicSectionText = "";
        [ViewResource]
        public string PreviousClinicSectionText
        {
            get { return _PreviousClinicSectionText; }
            set { SetProperty(ref _PreviousClinicSectionText, value); }
        }

        private string _NewClinicSectionText = "";
        [ViewResource]
        public string NewClinicSectionText
        {
            get { return _NewClinicSectionText; }
            set { SetProperty(ref _NewClinicSectionText, value); }
        }

        /// <summary>
        /// Unlike its siblings, this property name has no Text suffix, so bindings must use
        /// NoClinicAvailable exactly as written.
        /// </summary>
        private string _NoClinicAvailable = "";
        [ViewResource]
        public string NoClinicAvailable
        {
            get { return _NoClinicAvailable; }
            set { SetProperty(ref _NoClinicAvailable, value); }
        }
    }
}
