/*
 * Abstract base holding labels shared by the Hcsa screens: a load-more button, a filter caption,
 * five cell captions, and captions for previous balance, current balance and total expenses. It
 * does not override the view model type. UseItLoseItViewResources and
 * CarryForwardBalanceViewResources each supply their own. As a SubmitClaimViewResources, it also
 * carries the next and back captions loaded from common fields.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa
{
    public abstract class HcsaViewResources : SubmitClaimViewResources
    {
        private string _LoadMoreButtonText = "";
        [ViewResource]
        public string LoadMoreButtonText
        {
            get { return _LoadMoreButtonText; }
            set { SetProperty(ref _LoadMoreButtonText, value); }
        }

        private string _FilterText = "";
        [ViewResource]
        public string FilterText
        {
            get { return _FilterText; }
            set { SetProperty(ref _FilterText, value); }
        }

        /// <summary>
        /// The captions below put Cell before the field name, while ExpensesViewResources puts the
        /// field name first, so copy names carefully between the two classes.
        /// </summary>
        private string _CellClaimNumberText = "";
        [ViewResource]
        public string CellClaimNumberText
        {
            get { return _CellClaimNumberText; }
            set { SetProperty(ref _CellClaimNumberText, value); }
        }

        private string _CellBenefitTypeText = "";
        [ViewResource]
        public string CellBenefitTypeText
        {
            get { return _CellBenefitTypeText; }
            set { SetProperty(ref _CellBenefitTypeText, value); }
        }

        private string _CellServiceDateText = "";
        [ViewResource]
        public string CellServiceDateText
        {
            get { return _CellServiceDateText; }
            set { SetProperty(ref _CellServiceDateText, value); }
        }

        private string _CellUnpaidAmountText = "";
        [ViewResource]
        public string CellUnpaidAmountText
        {
            get { return _CellUnpaidAmountText; }
            set { SetProperty(ref _CellUnpaidAmountText, value); }
        }

        private string _CellCobAmountText = "";
        [ViewResource]
        public string CellCobAmountText
        {
            get { return _CellCobAmountText; }
            set { SetProperty(ref _CellCobAmountText, value); }
        }

        /// <summary>
        /// The balance captions are declared here rather than on CarryForwardBalanceViewResources,
        /// so UseItLoseItViewResources inherits them too.
        /// </summary>
        private string _PreviousBalanceText = "";
        [ViewResource]
        public string PreviousBalanceText
        {
            get { return _PreviousBalanceText; }
            set { SetProperty(ref _PreviousBalanceText, value); }
        }

        private string _CurrentBalanceText = "";
        [ViewResource]
        public string CurrentBalanceText
        {
            get { return _CurrentBalanceText; }
            set { SetProperty(ref _CurrentBalanceText, value); }
        }

        /// <summary>
        /// Has the same name as the total caption on ExpensesViewResources, but it is a separate
        /// property, because the two bases are siblings.
        /// </summary>
        private string _TotalExpensesText = "";
        [ViewResource]
        public string TotalExpensesText
        {
            get { return _TotalExpensesText; }
            set { SetProperty(ref _TotalExpensesText, value); }
        }
    }
}
