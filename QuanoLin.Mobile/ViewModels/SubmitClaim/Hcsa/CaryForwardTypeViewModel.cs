/*
 * Base view model for picking claims from a previous and a current benefit period, shown as two
 * tabs. LoadFromState builds _allItems once from state and picks the starting tab. The tab
 * commands and load-more then re-filter _allItems by BenefitPeriodId into ClaimItems. Selection
 * totals are recomputed from _allItems on every read, and _previousTabSelected records the active
 * tab for the derived classes' selection checks.
 */
using System;
using System.Linq;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;

using Xamarin.Forms;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa
{
    public abstract class CaryForwardTypeViewModel<T> : HcsaTypeViewModel<T> where T : HcsaViewResources
    {
        /// <summary>
        /// Holds every claim loaded so far across both periods; the per-period lists and totals are
        /// filtered from it, and load-more appends to it.
        /// </summary>
        internal BatchableObservableCollection<ClaimObservable> _allItems;

        #region properties

        public bool TwoPeriodsAvailable => CurrentPeriodAvailable && PreviousPeriodAvailable;

        private bool _CurrentPeriodAvailable;
        public bool CurrentPeriodAvailable
        {
            get => _CurrentPeriodAvailable;
            set => SetProperty(ref _CurrentPeriodAvailable, value);
        }

        private bool _PreviousPeriodAvailable;
        public bool PreviousPeriodAvailable
        {
            get => _PreviousPeriodAvailable;
            set => SetProperty(ref _PreviousPeriodAvailable, value);
        }

        private bool _PreviousPeriodBalanceSelected = true;
        public bool PreviousPeriodBalanceSelected
        {
            get => _PreviousPeriodBalanceSelected;
            set
            {
                // The two balance flags are kept opposite: setting one writes the negated value
                // into the other's backing field and raises change notification under the other
                // property's name.
                SetProperty(ref _PreviousPeriodBalanceSelected, value);
                SetProperty(ref _CurrentPeriodBalanaceSelected, !value, nameof(CurrentPeriodBalanceSelected));
            }
        }

        private bool _CurrentPeriodBalanaceSelected;
        public bool CurrentPeriodBalanceSelected
        {
            get => _CurrentPeriodBalanaceSelected;
            set
            {
                SetProperty(ref _CurrentPeriodBalanaceSelected, value);
                SetProperty(ref _PreviousPeriodBalanceSelected, !value, nameof(PreviousPeriodBalanceSelected));
            }
        }

        private string _PreviousTotalAvailable = StringExtensions.ToCurrency("0", 2);
        public string PreviousTotalBalanceAvailable
        {
            get => _PreviousTotalAvailable;
            set => SetProperty(ref _PreviousTotalAvailable, value);
        }

        private string _CurrentTotalAvailable = StringExtensions.ToCurrency("0", 2);
        public string CurrentTotalBalanceAvailable
        {
            get => _CurrentTotalAvailable;
            set => SetProperty(ref _CurrentTotalAvailable, value);
        }

        /// <summary>
        /// True while the previous-period tab is shown; set by the tab commands and LoadFromState,
        /// and read by load-more and the derived selection checks.
        /// </summary>
        internal bool _previousTabSelected;
        private Command _PreviousClaimsTappedCommand;
        /// <summary>
        /// Creates the command once on first access; a tap switches ClaimItems to a freshly
        /// filtered previous-period list and updates the date-range text.
        /// </summary>
        public Command PreviousClaimsTappedCommand =>
            _PreviousClaimsTappedCommand ?? (_PreviousClaimsTappedCommand = new Command(() =>
            {
                _previousTabSelected = true;
                TrackUserInteractionEvent(nameof(PreviousClaimsTappedCommand));
                ClaimItems = GetPreviousPeriodClaims();
                PeriodDate = PreviousPeriodRange;
            }));

        private Command _CurrentClaimsTappedCommand;
        public Command CurrentClaimsTappedCommand =>
            _CurrentClaimsTappedCommand ?? (_CurrentClaimsTappedCommand = new Command(() =>
            {
                _previousTabSelected = false;
                TrackUserInteractionEvent(nameof(CurrentClaimsTappedCommand));
                ClaimItems = GetCurrentPeriodClaims();
                PeriodDate = CurrentPeriodRange;
            }));

        /// <summary>
        /// Each total re-filters _allItems on every access, so it reflects the current IsSelected
        /// flags: the sum of UnpaidAmount over selected claims in that period, 0 when none are
        /// selected or the period is missing.
        /// </summary>
        internal decimal TotalsForSelectedPreviousPeriod =>
        GetPreviousPeriodClaims()
        .Where(t => t.IsSelected)
        .Sum(t => t.Item.UnpaidAmount);


        internal decimal TotalsForSelectedCurrentPeriod =>
        GetCurrentPeriodClaims()
        .Where(t => t.IsSelected)
        .Sum(t => t.Item.UnpaidAmount);

        /// <summary>
        /// COB amounts are converted with ToDecimal(0) before summing; GetFundsAvailable subtracts
        /// these sums from the unpaid totals.
        /// </summary>
        internal decimal CobTotalsForPreviousPeriod =>
        GetPreviousPeriodClaims()
        .Where(t => t.IsSelected)
        .Sum(t => t.CobAmount.ToDecimal(0));

        internal decimal CobTotalsForCurrentPeriod =>
        GetCurrentPeriodClaims()
        .Where(t => t.IsSelected)
        .Sum(t => t.CobAmount.ToDecimal(0));

        /// <summary>
        /// Returns a new collection on each call, empty when there is no past period, so assigning
        /// it to ClaimItems replaces the list rather than changing it in place.
        /// </summary>
        internal BatchableObservableCollection<ClaimObservable> GetPreviousPeriodClaims()
        {
            if (HcsaClaims.PastYearPeriod != null)
            {
                return new BatchableObservableCollection<ClaimObservable>(
                _allItems
                .Where(t => t.Item.BenefitPeriodId == HcsaClaims.PastYearPeriod.BenefitPeriodId));
            }
            return new BatchableObservableCollection<ClaimObservable>();

        }
        internal BatchableObservableCollection<ClaimObservable> GetCurrentPeriodClaims()
        {
            if (HcsaClaims.CurrentYearPeriod != null)
            {
                return new BatchableObservableCollection<ClaimObservable>(
                _allItems.Where(t => t.Item.BenefitPeriodId == HcsaClaims.CurrentYearPeriod.BenefitPeriodId));
            }
            return new BatchableObservableCollection<ClaimObservable>();

        }

        /// <summary>
        /// Reads as the start date, the localized "to" word, then the end date in
        /// AppSettings.DefaultDateFormat; with no period both dates come out empty.
        /// </summary>
        internal string PreviousPeriodRange
             => $"{HcsaClaims.PastYearPeriod?.BenefitPeriodStart.ToString(AppSettings.DefaultDateFormat)} " +
                $"{StringResources.GetNonPropertyField("ToText")} " +
                $"{HcsaClaims.PastYearPeriod?.BenefitPeriodEnd.ToString(AppSettings.DefaultDateFormat)}";

        internal string CurrentPeriodRange
             => $"{HcsaClaims.CurrentYearPeriod?.BenefitPeriodStart.ToString(AppSettings.DefaultDateFormat)} " +
                $"{StringResources.GetNonPropertyField("ToText")} " +
                $"{HcsaClaims.CurrentYearPeriod?.BenefitPeriodEnd.ToString(AppSettings.DefaultDateFormat)}";

        #endregion
        #region init
        /// <summary>
        /// _allItems is built first because every period list below filters it. The previous period
        /// is shown first whenever it exists; with neither period present the data is treated as
        /// invalid and NotSupportedException is thrown.
        /// </summary>
        internal override void LoadFromState()
        {
            _allItems = HcsaClaims.ClaimList.ToObservable(StringResources, OnCobValidationComplete, OnItemEditTapped);
            CurrentPeriodAvailable = HcsaClaims.CurrentYearPeriod != null;
            PreviousPeriodAvailable = HcsaClaims.PastYearPeriod != null;

            PreviousTotalBalanceAvailable = HcsaClaims.PastYearPeriod?.BenefitPeriodFunds.ToCurrency();
            CurrentTotalBalanceAvailable = HcsaClaims.CurrentYearPeriod?.BenefitPeriodFunds.ToCurrency();

            if (PreviousPeriodAvailable && CurrentPeriodAvailable)
            {
                _previousTabSelected = true;
                PreviousPeriodBalanceSelected = true;
                PeriodDate = PreviousPeriodRange;
                ClaimItems = GetPreviousPeriodClaims();
            }
            else if (PreviousPeriodAvailable)
            {
                _previousTabSelected = true;
                PreviousPeriodBalanceSelected = true;
                PeriodDate = PreviousPeriodRange;
                ClaimItems = GetPreviousPeriodClaims();
            }
            else if (CurrentPeriodAvailable)
            {
                // _previousTabSelected is not set here, so the current-only case relies on its
                // false default.
                CurrentPeriodBalanceSelected = true;
                PeriodDate = CurrentPeriodRange;
                ClaimItems = GetCurrentPeriodClaims();
            }
            else
            {
                throw new NotSupportedException("there must be at least one period selected. Something could be wrong with the data");
            }
            SetSelectedHcsaClaims();
        }


        /// <summary>
        /// Appends the new batch and rebuilds the visible list for the active tab, so new claims
        /// from the other period stay hidden until that tab is chosen.
        /// </summary>
        internal override void OnNewClaimsFromLoadMore(BatchableObservableCollection<ClaimObservable> items)
        {
            _allItems.AddRange(items);
            if (_previousTabSelected)
            {
                ClaimItems = GetPreviousPeriodClaims();
            }
            else
            {
                ClaimItems = GetCurrentPeriodClaims();
            }
        }
        #endregion
    }
}
