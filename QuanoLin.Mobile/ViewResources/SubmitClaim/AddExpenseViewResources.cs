/*
 * Abstract base for the add-expense screens, holding the cancel, add, help, COB amount and
 * service-date captions that the dental and drug subclasses share. It does not override the view
 * model type; each concrete subclass supplies its own. It fills the cancel caption from a common
 * field while the object is being constructed.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public abstract class AddExpenseViewResources : SubmitClaimViewResources
    {
        private string _CancelButtonText = "";
        [ViewResource]
        public string CancelButtonText
        {
            get { return _CancelButtonText; }
            set { SetProperty(ref _CancelButtonText, value); }
        }

        private string _AddButtonText = "";
        [ViewResource]
        public string AddButtonText
        {
            get { return _AddButtonText; }
            set { SetProperty(ref _AddButtonText, value); }
        }

        private string _HelpText = "";
        [ViewResource]
        public string HelpText
        {
            get { return _HelpText; }
            set { SetProperty(ref _HelpText, value); }
        }

        private string _CobAmountText = "";
        [ViewResource]
        public string CobAmountText
        {
            get { return _CobAmountText; }
            set { SetProperty(ref _CobAmountText, value); }
        }

        private string _ServiceDateText = "";
        [ViewResource]
        public string ServiceDateText
        {
            get { return _ServiceDateText; }
            set { SetProperty(ref _ServiceDateText, value); }
        }

        public AddExpenseViewResources() : base()
        {
            // Runs after the base constructors finish. AddClinicViewResources instead sets its
            // cancel caption inside LoadResources, after the base load.
            CancelButtonText = GetCommonField("cancelButton");
        }
    }
}
