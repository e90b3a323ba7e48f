/*
 * Holds the label strings for the drug version of the add-expense screen, adding nine captions for
 * the drug entry form on top of the shared add-expense ones. Every property has the same shape: a
 * field set to an empty string, a getter that returns it, and a setter that passes the field and
 * the new value to SetProperty.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class AddDrugExpenseViewResources : AddExpenseViewResources
    {
        /// <summary>
        /// Ties these captions to AddDrugExpenseViewModel, in the same way the dental sibling names
        /// its own view model.
        /// </summary>
        protected override System.Type ViewModelType => typeof(AddDrugExpenseViewModel);

        private string _DinText = "";
        [ViewResource]
        public string DinText
        {
            get { return _DinText; }
            set { SetProperty(ref _DinText, value); }
        }

        private string _RxText = "";
        [ViewResource]
        public string RxText
        {
            get { return _RxText; }
            set { SetProperty(ref _RxText, value); }
        }

        private string _DaysSupplyText = "";
        [ViewResource]
        public string DaysSupplyText
        {
            get { return _DaysSupplyText; }
            set { SetProperty(ref _DaysSupplyText, value); }
        }

        private string _QuantityTypeText = "";
        [ViewResource]
        public string QuantityTypeText
        {
            get { return _QuantityTypeText; }
            set { SetProperty(ref _QuantityTypeText, value); }
        }

        /// <summary>
        /// The help caption for the quantity type is its own [ViewResource] property, separate from
        /// QuantityTypeText, so each can be assigned independently.
        /// </summary>
        private string _QuantityTypeHelpText = "";
        [ViewResource]
        public string QuantityTypeHelpText
        {
            get { return _QuantityTypeHelpText; }
            set { SetProperty(ref _QuantityTypeHelpText, value); }
        }

        private string _DrugQuantityText = "";
        [ViewResource]
        public string DrugQuantityText
        {
            get { return _DrugQuantityText; }
            set { SetProperty(ref _DrugQuantityText, value); }
        }

        private string _DrugCostText = "";
        [ViewResource]
        public string DrugCostText
        {
            get { return _DrugCostText; }
            set { SetProperty(ref _DrugCostText, value); }
        }

        private string _DispenseFeeText = "";
        [ViewResource]
        public string DispenseFeeText
        {
            get { return _DispenseFeeText; }
            set { SetProperty(ref _DispenseFeeText, value); }
        }

        /// <summary>
        /// TotalReceiptText is also declared on the dental sibling. The two are independent
        /// properties, because the shared add-expense base does not define it.
        /// </summary>
        private string _TotalReceiptText = "";
        [ViewResource]
        public string TotalReceiptText
        {
            get { return _TotalReceiptText; }
            set { SetProperty(ref _TotalReceiptText, value); }
        }
    }
}
