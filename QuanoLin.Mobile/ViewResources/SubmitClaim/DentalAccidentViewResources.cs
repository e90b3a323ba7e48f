/*
 * Holds the strings for the dental accident step of a claim: a section heading, plus a label and
 * help text for uploading an image. It is paired with DentalAccidentViewModel and inherits the
 * claim-flow base.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class DentalAccidentViewResources : SubmitClaimViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.SubmitClaim.DentalAccidentViewModel);

        string _SectionText = "";

        [ViewResource]
        public string SectionText
        {
            get { return _SectionText; }
            set { this.SetProperty(ref _SectionText, value); }
        }

        /// <summary>
        /// The upload button label and its help text are two properties, so each can change without
        /// the other.
        /// </summary>
        string _UploadImageButtonText = "";

        [ViewResource]
        public string UploadImageButtonText
        {
            get { return _UploadImageButtonText; }
            set { this.SetProperty(ref _UploadImageButtonText, value); }
        }

        string _UploadImageHelpText = "";

        [ViewResource]
        public string UploadImageHelpText
        {
            get { return _UploadImageHelpText; }
            set { this.SetProperty(ref _UploadImageHelpText, value); }
        }
    }
}
