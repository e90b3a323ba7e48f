/*
 * Captions for the submission type selection screen. They pair a help text and a button caption
 * for real-time submission with the same pair for upload, plus an Or caption. The next and back
 * captions come from SubmitClaimViewResources.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class SubmissionTypeSelectionViewResources : SubmitClaimViewResources
    {
        /// <summary>
        /// Links these captions to SubmissionTypeSelectionViewModel.
        /// </summary>
        protected override System.Type ViewModelType => typeof(SubmissionTypeSelectionViewModel);

        /// <summary>
        /// The real-time and upload captions are declared as help-then-button pairs.
        /// ImageUploadViewResources has its own UploadHelpText and UploadButtonText, which are
        /// separate from these.
        /// </summary>
        private string _RealTimeHelpText = "";
        [ViewResource]
        public string RealTimeHelpText
        {
            get { return _RealTimeHelpText; }
            set { SetProperty(ref _RealTimeHelpText, value); }
        }

        private string _RealTimeButtonText = "";
        [ViewResource]
        public string RealTimeButtonText
        {
            get { return _RealTimeButtonText; }
            set { SetProperty(ref _RealTimeButtonText, value); }
        }

        private string _UploadHelpText = "";
        [ViewResource]
        public string UploadHelpText
        {
            get { return _UploadHelpText; }
            set { SetProperty(ref _UploadHelpText, value); }
        }

        private string _UploadButtonText = "";
        [ViewResource]
        public string UploadButtonText
        {
            get { return _UploadButtonText; }
            set { SetProperty(ref _UploadButtonText, value); }
        }

        private string _OrText = "";
        [ViewResource]
        public string OrText
        {
            get { return _OrText; }
            set { SetProperty(ref _OrText, value); }
        }
    }
}
