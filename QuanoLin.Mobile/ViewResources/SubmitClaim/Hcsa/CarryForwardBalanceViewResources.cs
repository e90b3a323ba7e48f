/*
 * Adds current-period and previous-period captions to the shared Hcsa labels for the carry-forward
 * balance screen. CarryForwardExpenseViewResources derives from this class and inherits both.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa
{
    public class CarryForwardBalanceViewResources : HcsaViewResources
    {
        /// <summary>
        /// CarryForwardExpenseViewResources overrides this again, so this binding applies only to
        /// instances of this exact type.
        /// </summary>
        protected override System.Type ViewModelType => typeof(CarryForwardBalanceViewModel);

        private string _CurrentPeriodText = "";
        [ViewResource]
        public string CurrentPeriodText
        {
            get { return _CurrentPeriodText; }
            set { SetProperty(ref _CurrentPeriodText, value); }
        }

        private string _PreviousPeriodText = "";
        [ViewResource]
        public string PreviousPeriodText
        {
            get { return _PreviousPeriodText; }
            set { SetProperty(ref _PreviousPeriodText, value); }
        }
    }
}
