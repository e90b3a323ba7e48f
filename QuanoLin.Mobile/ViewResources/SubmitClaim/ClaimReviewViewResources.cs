/*
 * Carries the labels for the claim review screen, grouped by section. The sections are: expenses
 * with claim lines and totals, the claimant, the address with phone and email, banking details and
 * a question, an HCSA title and question, and certificate authorisation text with read-more text.
 * HCSA expense figures come last. Every property is an empty-initialised string with a SetProperty
 * setter, and the class is paired with ClaimReviewViewModel. LoadResources extends the base load
 * by filling YesText and NoText from common fields, so those two labels come from the shared
 * source rather than this screen's own entries.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class ClaimReviewViewResources : SubmitClaimViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.SubmitClaim.ClaimReviewViewModel);

        /// <summary>
        /// The three banking number labels are declared first but belong with BankingTitle and
        /// BankingQuestionText further down.
        /// </summary>
        string _BankingTransitNumberText = "";

        [ViewResource]
        public string BankingTransitNumberText
        {
            get { return _BankingTransitNumberText; }
            set { this.SetProperty(ref _BankingTransitNumberText, value); }
        }

        string _BankingInstitutionNumberText = "";

        [ViewResource]
        public string BankingInstitutionNumberText
        {
            get { return _BankingInstitutionNumberText; }
            set { this.SetProperty(ref _BankingInstitutionNumberText, value); }
        }

        string _BankingAccountNumberText = "";

        [ViewResource]
        public string BankingAccountNumberText
        {
            get { return _BankingAccountNumberText; }
            set { this.SetProperty(ref _BankingAccountNumberText, value); }
        }

        /// <summary>
        /// YesText and NoText are declared like the others, but LoadResources overwrites them with
        /// common-field values after the base load.
        /// </summary>
        string _YesText = "";

        [ViewResource]
        public string YesText
        {
            get { return _YesText; }
            set { this.SetProperty(ref _YesText, value); }
        }

        string _NoText = "";

        [ViewResource]
        public string NoText
        {
            get { return _NoText; }
            set { this.SetProperty(ref _NoText, value); }
        }

        string _EditText = "";

        [ViewResource]
        public string EditText
        {
            get { return _EditText; }
            set { this.SetProperty(ref _EditText, value); }
        }

        string _SectionText = "";

        [ViewResource]
        public string SectionText
        {
            get { return _SectionText; }
            set { this.SetProperty(ref _SectionText, value); }
        }

        /// <summary>
        /// The expenses group: a title, a claim-lines label and a total label.
        /// </summary>
        string _ExpensesTitle = "";

        [ViewResource]
        public string ExpensesTitle
        {
            get { return _ExpensesTitle; }
            set { this.SetProperty(ref _ExpensesTitle, value); }
        }

        string _ExpensesClaimLinesText = "";

        [ViewResource]
        public string ExpensesClaimLinesText
        {
            get { return _ExpensesClaimLinesText; }
            set { this.SetProperty(ref _ExpensesClaimLinesText, value); }
        }

        string _ExpensesTotalText = "";

        [ViewResource]
        public string ExpensesTotalText
        {
            get { return _ExpensesTotalText; }
            set { this.SetProperty(ref _ExpensesTotalText, value); }
        }

        string _ClaimantTitle = "";

        [ViewResource]
        public string ClaimantTitle
        {
            get { return _ClaimantTitle; }
            set { this.SetProperty(ref _ClaimantTitle, value); }
        }

        string _ClaimantQuestionText = "";

        [ViewResource]
        public string ClaimantQuestionText
        {
            get { return _ClaimantQuestionText; }
            set { this.SetProperty(ref _ClaimantQuestionText, value); }
        }

        string _AddressTitle = "";

        [ViewResource]
        public string AddressTitle
        {
            get { return _AddressTitle; }
            set { this.SetProperty(ref _AddressTitle, value); }
        }

        string _AddressText = "";

        [ViewResource]
        public string AddressText
        {
            get { return _AddressText; }
            set { this.SetProperty(ref _AddressText, value); }
        }

        string _AddressPhoneText = "";

        [ViewResource]
        public string AddressPhoneText
        {
            get { return _AddressPhoneText; }
            set { this.SetProperty(ref _AddressPhoneText, value); }
        }

        string _AddressEmailText = "";

        [ViewResource]
        public string AddressEmailText
        {
            get { return _AddressEmailText; }
            set { this.SetProperty(ref _AddressEmailText, value); }
        }

        /// <summary>
        /// The banking section's title and question; the question label sits beside the YesText and
        /// NoText answer labels declared above.
        /// </summary>
        string _BankingTitle = "";

        [ViewResource]
        public string BankingTitle
        {
            get { return _BankingTitle; }
            set { this.SetProperty(ref _BankingTitle, value); }
        }

        string _BankingQuestionText = "";

        [ViewResource]
        public string BankingQuestionText
        {
            get { return _BankingQuestionText; }
            set { this.SetProperty(ref _BankingQuestionText, value); }
        }

        string _HCSATitle = "";

        [ViewResource]
        public string HCSATitle
        {
            get { return _HCSATitle; }
            set { this.SetProperty(ref _HCSATitle, value); }
        }

        string _HCSAQuestion = "";

        [ViewResource]
        public string HCSAQuestion
        {
            get { return _HCSAQuestion; }
            set { this.SetProperty(ref _HCSAQuestion, value); }
        }

        string _CertificateAuthTitle = "";

        [ViewResource]
        public string CertificateAuthTitle
        {
            get { return _CertificateAuthTitle; }
            set { this.SetProperty(ref _CertificateAuthTitle, value); }
        }

        string _CertificateAuthText = "";

        [ViewResource]
        public string CertificateAuthText
        {
            get { return _CertificateAuthText; }
            set { this.SetProperty(ref _CertificateAuthText, value); }
        }

        string _CertificateAuthReadMore = "";

        [ViewResource]
        public string CertificateAuthReadMore
        {
            get { return _CertificateAuthReadMore; }
            set { this.SetProperty(ref _CertificateAuthReadMore, value); }
        }

        /// <summary>
        /// A separate HCSA expenses group with title, balance and payable labels, distinct from
        /// HCSATitle and HCSAQuestion above.
        /// </summary>
        string _ExpensesHcsaTitle = "";

        [ViewResource]
        public string ExpensesHcsaTitle
        {
            get { return _ExpensesHcsaTitle; }
            set { this.SetProperty(ref _ExpensesHcsaTitle, value); }
        }

        string _ExpensesHcsaBalance = "";

        [ViewResource]
        public string ExpensesHcsaBalance
        {
            get { return _ExpensesHcsaBalance; }
            set { this.SetProperty(ref _ExpensesHcsaBalance, value); }
        }

        string _ExpensesHcsaPayable = "";

        [ViewResource]
        public string ExpensesHcsaPayable
        {
            get { return _ExpensesHcsaPayable; }
            set { this.SetProperty(ref _ExpensesHcsaPayable, value); }
        }

        /// <summary>
        /// Overrides the load so that, once the base has run, the yes and no labels take the values
        /// of the common fields keyed yesButton and noButton.
        /// </summary>
        public override void LoadResources()
        {
            // Calls the base first. If the assignments below ran before it, anything the base
            // writes to YesText or NoText would replace the common-field values.
            base.LoadResources();

            // Both assignments go through the property setters, so they follow the same
            // SetProperty path as any other update.
            YesText = GetCommonField("yesButton");
            NoText = GetCommonField("noButton");
        }
    }
}
