/*
 * Provides the strings for the main claim confirmation screen, on top of the section heading and
 * button labels inherited from ClaimConfirmationBaseViewResources. The properties fall into
 * groups. There are titles and texts for the approved-or-rejected, pended and audited outcomes,
 * and labels for the claim summary figures. There is also a general instructions heading with four
 * numbered instruction lines, plus titles for sending by email, fax and mail. Each property is a
 * string over an empty-initialised field with a SetProperty setter, and the class is paired with
 * ClaimConfirmationViewModel.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class ClaimConfirmationViewResources : ClaimConfirmationBaseViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.SubmitClaim.ClaimConfirmationViewModel);

        /// <summary>
        /// Approved and rejected outcomes share one title, one text and one full-text string. They
        /// cannot be worded differently without adding properties here.
        /// </summary>
        string _ConfirmationTitleApprovedRejected = "";

        [ViewResource]
        public string ConfirmationTitleApprovedRejected
        {
            get { return _ConfirmationTitleApprovedRejected; }
            set { this.SetProperty(ref _ConfirmationTitleApprovedRejected, value); }
        }

        string _ConfirmationTextApprovedRejected = "";

        [ViewResource]
        public string ConfirmationTextApprovedRejected
        {
            get { return _ConfirmationTextApprovedRejected; }
            set { this.SetProperty(ref _ConfirmationTextApprovedRejected, value); }
        }

        string _ConfirmationFullTextApprovedRejected = "";

        [ViewResource]
        public string ConfirmationFullTextApprovedRejected
        {
            get { return _ConfirmationFullTextApprovedRejected; }
            set { this.SetProperty(ref _ConfirmationFullTextApprovedRejected, value); }
        }

        /// <summary>
        /// The pended outcome has a title and a text but no full-text variant, unlike the
        /// approved-or-rejected group above.
        /// </summary>
        string _ConfirmationTitlePended = "";

        [ViewResource]
        public string ConfirmationTitlePended
        {
            get { return _ConfirmationTitlePended; }
            set { this.SetProperty(ref _ConfirmationTitlePended, value); }
        }

        string _ConfirmationTextPended = "";

        [ViewResource]
        public string ConfirmationTextPended
        {
            get { return _ConfirmationTextPended; }
            set { this.SetProperty(ref _ConfirmationTextPended, value); }
        }

        /// <summary>
        /// The claim summary labels from here share names with those in
        /// HcsaConfirmationLinesViewResources, and ClaimServiceTypeText and ClaimLinesText are
        /// added. The two classes declare them independently, so setting one does not change the
        /// other.
        /// </summary>
        string _ClaimReferenceNumberText = "";

        [ViewResource]
        public string ClaimReferenceNumberText
        {
            get { return _ClaimReferenceNumberText; }
            set { this.SetProperty(ref _ClaimReferenceNumberText, value); }
        }

        string _ClaimServiceTypeText = "";

        [ViewResource]
        public string ClaimServiceTypeText
        {
            get { return _ClaimServiceTypeText; }
            set { this.SetProperty(ref _ClaimServiceTypeText, value); }
        }

        string _ClaimSubmittedAmountText = "";

        [ViewResource]
        public string ClaimSubmittedAmountText
        {
            get { return _ClaimSubmittedAmountText; }
            set { this.SetProperty(ref _ClaimSubmittedAmountText, value); }
        }

        string _ClaimTotalPaidText = "";

        [ViewResource]
        public string ClaimTotalPaidText
        {
            get { return _ClaimTotalPaidText; }
            set { this.SetProperty(ref _ClaimTotalPaidText, value); }
        }

        string _ClaimTotalPaidHCSAText = "";

        [ViewResource]
        public string ClaimTotalPaidHCSAText
        {
            get { return _ClaimTotalPaidHCSAText; }
            set { this.SetProperty(ref _ClaimTotalPaidHCSAText, value); }
        }

        string _ClaimLinesText = "";

        [ViewResource]
        public string ClaimLinesText
        {
            get { return _ClaimLinesText; }
            set { this.SetProperty(ref _ClaimLinesText, value); }
        }

        /// <summary>
        /// The audited outcome has a title and a full text but, unlike the other two outcomes, no
        /// short text.
        /// </summary>
        string _ConfirmationTitleAudited = "";

        [ViewResource]
        public string ConfirmationTitleAudited
        {
            get { return _ConfirmationTitleAudited; }
            set { this.SetProperty(ref _ConfirmationTitleAudited, value); }
        }

        string _ConfirmationFullTextAudited = "";

        [ViewResource]
        public string ConfirmationFullTextAudited
        {
            get { return _ConfirmationFullTextAudited; }
            set { this.SetProperty(ref _ConfirmationFullTextAudited, value); }
        }

        /// <summary>
        /// InstructionsText stands apart from the four numbered lines that follow. The lines are
        /// separate properties rather than a collection, so a fifth line needs a new property.
        /// </summary>
        string _InstructionsText = "";

        [ViewResource]
        public string InstructionsText
        {
            get { return _InstructionsText; }
            set { this.SetProperty(ref _InstructionsText, value); }
        }

        string _Instructions1Text = "";

        [ViewResource]
        public string Instructions1Text
        {
            get { return _Instructions1Text; }
            set { this.SetProperty(ref _Instructions1Text, value); }
        }

        string _Instructions2Text = "";

        [ViewResource]
        public string Instructions2Text
        {
            get { return _Instructions2Text; }
            set { this.SetProperty(ref _Instructions2Text, value); }
        }

        string _Instructions3Text = "";

        [ViewResource]
        public string Instructions3Text
        {
            get { return _Instructions3Text; }
            set { this.SetProperty(ref _Instructions3Text, value); }
        }

        string _Instructions4Text = "";

        [ViewResource]
        public string Instructions4Text
        {
            get { return _Instructions4Text; }
            set { this.SetProperty(ref _Instructions4Text, value); }
        }

        /// <summary>
        /// SendTitle heads the three channel titles below it, one each for email, fax and mail.
        /// </summary>
        string _SendTitle = "";

        [ViewResource]
        public string SendTitle
        {
            get { return _SendTitle; }
            set { this.SetProperty(ref _SendTitle, value); }
        }

        string _SendEmailTitle = "";

        [ViewResource]
        public string SendEmailTitle
        {
            get { return _SendEmailTitle; }
            set { this.SetProperty(ref _SendEmailTitle, value); }
        }

        string _SendFaxTitle = "";

        [ViewResource]
        public string SendFaxTitle
        {
            get { return _SendFaxTitle; }
            set { this.SetProperty(ref _SendFaxTitle, value); }
        }

        string _SendMailTitle = "";

        [ViewResource]
        public string SendMailTitle
        {
            get { return _SendMailTitle; }
            set { this.SetProperty(ref _SendMailTitle, value); }
        }
    }
}
