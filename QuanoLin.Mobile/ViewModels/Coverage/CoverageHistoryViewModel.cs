/*
 * Turns the history entries stored on a benefit's details into a bindable list.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class CoverageHistoryViewModel : ViewModel<CoverageHistoryViewResources>
    {
        private BatchableObservableCollection<BenefitHistoryObservable> _CoverageHistoryListItems;
        public BenefitDetailsObservable BenefitDetails { get; set; }
        public BatchableObservableCollection<BenefitHistoryObservable> CoverageHistoryListItems
        {
            get => _CoverageHistoryListItems;
            set => SetProperty(ref _CoverageHistoryListItems, value);
        }

        /// <summary>
        /// BenefitDetails must be set before this is called, because its
        /// BenefitSummary.BenefitHistory is read directly. No network call is made here.
        /// </summary>
        public void LoadBenefitHistory()
        {
            CoverageHistoryListItems = BenefitDetails.BenefitSummary.BenefitHistory.ToObservable(StringResources);
        }
    }
}
