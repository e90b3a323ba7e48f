/*
 * Captions for the Hcsa claim filter screen: apply and reset buttons, a member picker and a
 * benefit picker, and start and end captions for the claim period. Each picker has a label, a
 * select prompt and an empty text. It derives directly from the core ViewResources, so unlike the
 * other Hcsa classes it has no next, back or shared Hcsa captions.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa
{
    public class SubmitClaimHcsaFilterViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Links these captions to SubmitClaimHcsaFilterViewModel.
        /// </summary>
        protected override System.Type ViewModelType => typeof(SubmitClaimHcsaFilterViewModel);

        private string _ApplyFilterText = "";
        [ViewResource]
        public string ApplyFilterText
        {
            get { return _ApplyFilterText; }
            set { SetProperty(ref _ApplyFilterText, value); }
        }

        private string _ResetFilterText = "";
        [ViewResource]
        public string ResetFilterText
        {
            get { return _ResetFilterText; }
            set { SetProperty(ref _ResetFilterText, value); }
        }

        /// <summary>
        /// The member captions come in three forms: empty, label and select. The benefit group
        /// below has the same three.
        /// </summary>
        private string _MemberEmptyText = "";
        [ViewResource]
        public string MemberEmptyText
        {
            get { return _MemberEmptyText; }
            set { SetProperty(ref _MemberEmptyText, value); }
        }

        private string _MemberText = "";
        [ViewResource]
        public string MemberText
        {
            get { return _MemberText; }
            set { SetProperty(ref _MemberText, value); }
        }

        private string _MemberSelectText = "";
        [ViewResource]
        public string MemberSelectText
        {
            get { return _MemberSelectText; }
            set { SetProperty(ref _MemberSelectText, value); }
        }

        private string _BenefitEmptyText = "";
        [ViewResource]
        public string BenefitEmptyText
        {
            get { return _BenefitEmptyText; }
            set { SetProperty(ref _BenefitEmptyText, value); }
        }

        private string _BenefitText = "";
        [ViewResource]
        public string BenefitText
        {
            get { return _BenefitText; }
            set { SetProperty(ref _BenefitText, value); }
        }

        private string _BenefitSelectText = "";
        [ViewResource]
        public string BenefitSelectText
        {
            get { return _BenefitSelectText; }
            set { SetProperty(ref _BenefitSelectText, value); }
        }

        /// <summary>
        /// The claim period uses two independent captions, one for each end, and both start as
        /// empty strings.
        /// </summary>
        private string _ClaimPeriodStartText = "";
        [ViewResource]
        public string ClaimPeriodStartText
        {
            get { return _ClaimPeriodStartText; }
            set { SetProperty(ref _ClaimPeriodStartText, value); }
        }

        private string _ClaimPeriodEndText = "";
        [ViewResource]
        public string ClaimPeriodEndText
        {
            get { return _ClaimPeriodEndText; }
            set { SetProperty(ref _ClaimPeriodEndText, value); }
        }

    }
}
