/*
 * Abstract base shared by the dental and drug expense list screens. It adds a section heading, an
 * empty-list message, an add-expense button caption and a total caption. It also adds four cell
 * captions, for claim line, service date, expense type and submitted amount. It does not override
 * the view model type. DentalExpensesViewResources and DrugExpensesViewResources each supply one
 * and add no captions of their own.
 */
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public abstract class ExpensesViewResources : SubmitClaimViewResources
    {
        private string _SectionText = "";
        [ViewResource]
        public string SectionText
        {
            get { return _SectionText; }
            set { SetProperty(ref _SectionText, value); }
        }

        private string _NoExpensesMessage = "";
        [ViewResource]
        public string NoExpensesMessage
        {
            get { return _NoExpensesMessage; }
            set { SetProperty(ref _NoExpensesMessage, value); }
        }

        /// <summary>
        /// The lowercase t in AddExpenseButtontext is part of the property name, so bindings must
        /// spell it exactly this way.
        /// </summary>
        private string _AddExpenseButtontext = "";
        [ViewResource]
        public string AddExpenseButtontext
        {
            get { return _AddExpenseButtontext; }
            set { SetProperty(ref _AddExpenseButtontext, value); }
        }

        /// <summary>
        /// TotalExpensesText also exists on HcsaViewResources. The two are unrelated properties,
        /// because neither class derives from the other.
        /// </summary>
        private string _TotalExpensesText = "";
        [ViewResource]
        public string TotalExpensesText
        {
            get { return _TotalExpensesText; }
            set { SetProperty(ref _TotalExpensesText, value); }
        }

        private string _ClaimLineCellText = "";
        [ViewResource]
        public string ClaimLineCellText
        {
            get { return _ClaimLineCellText; }
            set { SetProperty(ref _ClaimLineCellText, value); }
        }

        private string _ServiceDateCellText = "";
        [ViewResource]
        public string ServiceDateCellText
        {
            get { return _ServiceDateCellText; }
            set { SetProperty(ref _ServiceDateCellText, value); }
        }

        private string _ExpenseTypeCellText = "";
        [ViewResource]
        public string ExpenseTypeCellText
        {
            get { return _ExpenseTypeCellText; }
            set { SetProperty(ref _ExpenseTypeCellText, value); }
        }

        private string _SubmittedAmountCellText = "";
        [ViewResource]
        public string SubmittedAmountCellText
        {
            get { return _SubmittedAmountCellText; }
            set { SetProperty(ref _SubmittedAmountCellText, value); }
        }
    }
}
