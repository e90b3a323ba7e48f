/*
 * Captions for the image upload screen: two upload button captions and an upload help caption,
 * alongside the inherited next and back captions.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class ImageUploadViewResources : SubmitClaimViewResources
    {
        protected override System.Type ViewModelType => typeof(ImageUploadViewModel);

        private string _UploadButtonText = "";
        [ViewResource]
        public string UploadButtonText
        {
            get { return _UploadButtonText; }
            set { SetProperty(ref _UploadButtonText, value); }
        }

        /// <summary>
        /// A second upload button caption, kept as its own property with the same shape as the
        /// first.
        /// </summary>
        private string _UploadButtonText2 = "";
        [ViewResource]
        public string UploadButtonText2
        {
            get { return _UploadButtonText2; }
            set { SetProperty(ref _UploadButtonText2, value); }
        }

        /// <summary>
        /// UploadHelpText also appears on SubmissionTypeSelectionViewResources. The two are
        /// unrelated properties.
        /// </summary>
        private string _UploadHelpText = "";

        [ViewResource]
        public string UploadHelpText
        {
            get { return _UploadHelpText; }
            set { SetProperty(ref _UploadHelpText, value); }
        }
    }
}
