/*
 * Lets the user pick health care spending account claims for a new submission, and provides the
 * filter page that narrows which claims are downloaded. HcsaTypeViewModel reads the downloaded
 * claims from the shared SubmitNewClaimState, wraps them as observable items and re-applies
 * earlier selections by claim id. Subclasses supply selection, totals and load-more merging. The
 * filter command pushes a filter page whose apply and reset callbacks pop it, download with the
 * new filter and, only on success, rebuild the list from state. SubmitClaimHcsaFilterViewModel
 * keeps picker choices and date bounds and turns them into an HcsaClaimFilter in which the leading
 * "all" entries become null.
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Views.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;
using Refractored.XamForms.PullToRefresh;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa
{
	/// <summary>
	/// Base for the claim-selection screens. A subclass must say how a tap changes selection
	/// (OnClaimSelected), how totals are computed (CalculateTotals) and how a load-more page is
	/// merged (OnNewClaimsFromLoadMore).
	/// </summary>
	public abstract class HcsaTypeViewModel<T> : SubmitClaimViewModel<T> where T : HcsaViewResources
    {
        private BatchableObservableCollection<ClaimObservable> _ClaimItems;
        private bool _ClaimsLoading;
        private string _PeriodDate = "";
        private bool _ShowTotals;
        private string _TotalSelectedText = "";
        /// <summary>
        /// Starts as zero formatted as currency with two decimals, so the totals area shows an
        /// amount before any claim is selected.
        /// </summary>
        private string _TotalExpenses = "0".ToCurrency(2);
        private Command _FilterTappedCommand;
        private Command _LoadMoreTappedCommand;
        private Command<ClaimObservable> _ClaimSelectedTappedCommand;

        public HcsaTypeViewModel()
        {
            // Next starts disabled; in this class only OnCobValidationComplete sets it again.
            NextButtonEnabled = false;
            // HcsaClaims must be set before LoadFromState, which reads its ClaimList. Because
            // LoadFromState is virtual, an override runs here before the derived constructor body
            // has run.
            HcsaClaims = ApplicationState.SubmitNewClaimState.HcsaClaims;            
            LoadFromState();
        }

        public HealthCareSpendingAccountTopupClaims HcsaClaims { get; set; }

        public BatchableObservableCollection<ClaimObservable> ClaimItems
        {
            get
            {
                return this._ClaimItems;
            }
            set
            {
                SetProperty(ref this._ClaimItems, value, nameof(ClaimItems), null);
            }
        }

        public bool ClaimsLoading
        {
            get
            {
                return this._ClaimsLoading;
            }
            set
            {
                SetProperty(ref this._ClaimsLoading, value, nameof(ClaimsLoading), null);
            }
        }

        public string PeriodDate
        {
            get
            {
                return _PeriodDate;
            }
            set
            {
                SetProperty(ref this._PeriodDate, value, nameof(PeriodDate), null);
            }
        }

        public bool ShowTotals
        {
            get
            {
                return this._ShowTotals;
            }
            set
            {
                SetProperty(ref this._ShowTotals, value, nameof(ShowTotals), null);
            }
        }

        public string TotalSelectedText
        {
            get
            {
                return this._TotalSelectedText;
            }
            set
            {
                SetProperty(ref this._TotalSelectedText, value, nameof(TotalSelectedText), null);
            }
        }

        public string TotalExpenses
        {
            get
            {
                return this._TotalExpenses;
            }
            set
            {
                SetProperty(ref this._TotalExpenses, value, nameof(TotalExpenses), null);
            }
        }

        public Command FilterTappedCommand
        {
            get
            {
                // Built once and cached. The filter page receives an apply callback, a reset
                // callback and the current shared filter so it can show the choices already in
                // force.
                return this._FilterTappedCommand ?? (this._FilterTappedCommand = new Command((Action)(async () =>
                {
                    TrackUserInteractionEvent("FilterTappedCommand");

                    //push the page that allows to apply filters
                    await SubmitClaimNavigation.PushAsync(new SubmitClaimHcsaFilterView(async (newFilter) =>
                    {
                        // The filter page is popped before downloading. If the download is empty
                        // or fails, DownloadHcasClaims leaves state untouched and the previous
                        // list stays on screen.
                        await SubmitClaimNavigation.PopAsync();
                        if (await DownloadHcasClaims(newFilter))
                        {
                            LoadFromState();
                        }

                    },
                    async () =>
                    {
                        await SubmitClaimNavigation.PopAsync();
                        // Reset downloads with a new HcsaClaimFilter carrying no criteria set in
                        // this code.
                        if (await DownloadHcasClaims(new HcsaClaimFilter()))
                        {
                            LoadFromState();
                        }
                    }, ApplicationState.SubmitNewClaimState.HcsaFilter));
                })));
            }
        }

        public Command LoadMoreTappedCommand
        {
            get
            {
                return _LoadMoreTappedCommand ?? (_LoadMoreTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent("LoadMoreTappedCommand");

                    await OnLoadMoreTapped();
                }));
            }
        }

        public Command<ClaimObservable> ClaimSelectedTappedCommand
        {
            get
            {
                return _ClaimSelectedTappedCommand ?? (_ClaimSelectedTappedCommand = new Command<ClaimObservable>(async (item) =>
                {
                    TrackUserInteractionEvent("ClaimSelectedTappedCommand");

                    // Selection is read before OnClaimSelected runs, so the COB edit page is
                    // offered only for a COB item that was unselected before the tap;
                    // OnItemEditTapped then opens it only if the item is selected afterwards.
                    var prevSelectedValue = item.IsSelected;
                    await OnClaimSelected(item);
                    if (item.HasCob && prevSelectedValue == false)
                        OnItemEditTapped(item);
                }));
            }
        }

        internal abstract Task CalculateTotals(bool showAlerts);


        internal abstract Task OnClaimSelected(ClaimObservable item, bool showAlerts = true);

        internal virtual void LoadFromState()
        {
            // Each item gets OnCobValidationComplete and OnItemEditTapped as callbacks, so edits
            // and validation on any row flow back into this view model.
            ClaimItems = HcsaClaims.ClaimList.ToObservable(StringResources, OnCobValidationComplete, OnItemEditTapped);
            //check for already selected items (this happens when comming back from the filter page)
            SetSelectedHcsaClaims();
        }

        /// <summary>
        /// async void, so LoadFromState and the constructor return before selections are re-applied
        /// and totals recalculated.
        /// </summary>
        internal async void SetSelectedHcsaClaims()
        {
            // The old selection is copied and the shared list emptied first, so re-selection
            // starts from nothing and the loop over the copy is not affected by changes to the
            // shared list.
            var selectedItems = new List<ClaimObservable>(SubmitNewClaimState.SelectedHcsaClaims);

            SubmitNewClaimState.SelectedHcsaClaims = new List<ClaimObservable>();

            foreach (var item in selectedItems)
            {
                //get the filtered value
                var ci = ClaimItems.FirstOrDefault(x => x.Item.ClaimId == item.Item.ClaimId);
                if (ci != null)
                {
                    // showAlerts is false so re-applying selections does not raise alerts.
                    await OnClaimSelected(ci, false);
                }
            }
            // Totals are computed once after all re-selections rather than per item.
            await CalculateTotals(false);
        }

        internal virtual async void OnItemEditTapped(ClaimObservable item)
        {
            // Unselected items cannot be edited.
            if (item.IsSelected)
            {
                // Captured before the page opens so cancelling can restore the amount the user
                // started with.
                var originalAmount = item.CobAmount;
                await SubmitClaimNavigation.PushAsync(
                                        new HcsaCobEntryView(item,
                                            new Command(async () =>
                                            {
                                                // Cancel path: the entered amount is discarded.
                                                item.CobAmount = originalAmount;
                                                item.IsDetailsMode = false;
                                                await SubmitClaimNavigation.PopAsync();
                                            }), new Command(async () =>
                                            {
                                                // Confirm path: the entered text is normalised by
                                                // parsing to decimal and formatting back as
                                                // currency.
                                                item.CobAmount = item.CobAmount.ToDecimal().ToCurrency();
                                                item.IsDetailsMode = false;
                                                await SubmitClaimNavigation.PopAsync();
                                            })));
                // Set after the push returns; both commands clear it again when the page closes.
                item.IsDetailsMode = true;
            }
        }

        protected override Task NextButtonTappedInternal() => SubmitClaimNavigation.PushAsync(new ClaimReviewView());



        internal virtual async Task OnLoadMoreTapped()
        {
            // This is the shared filter object, so the page number change persists for later
            // load-more taps and for the filter page.
            var filter = SubmitNewClaimState.HcsaFilter;

            IsBusy = true;
            try
            {
                // Incremented before the request and rolled back on ApiException, so a retry asks
                // for the same page.
                filter.PageNumber++;
                var results = await ApiServicesManager.Default.ClaimsApiService.GetHcsaDetails(filter);

                // An empty page means the end has been reached; paging is switched off instead of
                // appending nothing.
                if (results.ClaimList.Count == 0)
                {
                    CanLoadMore = false;
                    return;
                }

                OnNewClaimsFromLoadMore(results.ClaimList.ToObservable(StringResources, OnCobValidationComplete, OnItemEditTapped));
            }
            catch (ApiException ae)
            {
                filter.PageNumber--;
                // This specific API error code is handled like an empty page: paging stops without
                // an error being shown.
                if (ae.ApiError.ErrorCode == 536891397u)
                {
                    CanLoadMore = false;
                    return;
                }

                // Other API errors go to HandleApiException with a retry that calls this method
                // again, which increments the rolled-back page number once more.
                this.HandleApiException(ae, async () =>
                {
                    await OnLoadMoreTapped();
                });

            }
            catch (Exception ex)
            {
                await DisplayAlert("Claims Error", "Unable to download claims, following error occured and has been logged.\r\nError:" + ex.Message);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
            finally
            {
                // Runs on every exit, including the early returns above, so the busy indicator
                // never stays on.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Called after each item's COB validation. Next is enabled only when no selected claim
        /// carries a CobAmountValidation: with two selected claims and one holding a validation,
        /// Next is disabled.
        /// </summary>
        internal async void OnCobValidationComplete(ClaimObservable item)
        {
            NextButtonEnabled = SubmitNewClaimState.SelectedHcsaClaims.Any(t => t.CobAmountValidation != null) == false;
            await CalculateTotals(false);
        }



        /// <summary>
        /// Returns true only for a non-empty result, and only then updates the shared claims, the
        /// local HcsaClaims and the shared filter; callers rebuild the list just on true.
        /// </summary>
        private async Task<bool> DownloadHcasClaims(HcsaClaimFilter newFilter)
        {
            IsBusy = true;
            try
            {
                var results = await ApiServicesManager.Default.ClaimsApiService.GetHcsaDetails(newFilter);

                if (results.ClaimList == null || results.ClaimList.Count == 0)
                {
                    // A null or empty list is reported as informational rather than as an error,
                    // and the old claims are kept.
                    await DisplayAlert(StringResources.GetCommonField("informationTitle"), StringResources.GetCommonField("noHcsaItems"));
                    return false;
                }

                SubmitNewClaimState.HcsaClaims = results;
                HcsaClaims = SubmitNewClaimState.HcsaClaims;
                // Storing newFilter means later load-more requests page through this filter's
                // results.
                SubmitNewClaimState.HcsaFilter = newFilter;
                return true;
            }
            catch (ApiException ae)
            {
                // The retry rebuilds the list itself, because this call has already returned false
                // and the caller will not call LoadFromState.
                this.HandleApiException(ae, async () =>
                {
                    if (await DownloadHcasClaims(newFilter))
                    {
                        LoadFromState();
                    }
                });
                return false;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", "Unable to submit claim, following error occured and has been logged.\r\nError:" + ex.Message);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        internal abstract void OnNewClaimsFromLoadMore(BatchableObservableCollection<ClaimObservable> items);
    }

    /// <summary>
    /// Backs the filter page. ApplyCallback and ResetCallback are the hooks the claim-selection
    /// screen passes in.
    /// </summary>
    public class SubmitClaimHcsaFilterViewModel : ViewModel<SubmitClaimHcsaFilterViewResources>
    {
        private HcsaClaimFilter _CurrentFilter;
        public DateTime MinimumConfigDate { get; set; } = AppSettings.MinDateTimeForFilters;
        private DateTime _StartMaximumDate = DateTime.Now;
        private DateTime _EndMaximumDate = DateTime.Now;
        /// <summary>
        /// MinValue means the end date has no lower bound until a start date is chosen.
        /// </summary>
        private DateTime _EndMinimumDate = DateTime.MinValue;
        private string _SelectedMember = "";

        private string _SelectedBenefit = "";
        private string _SelectedStartDate;
        private SymeFen.Mobile.Controls.Validation _SelectedStartDateValidation;
        private string _SelectedEndDate;
        private SymeFen.Mobile.Controls.Validation _SelectedEndDateValidation;
        private Command _FilterAppliedTappedCommand;
        private Command _ResetFilterTappedCommand;

        public SubmitClaimHcsaFilterViewModel()
        {
            // The criteria lists are copied, so inserting the "all" entries below does not change
            // the shared FilterCriteria.
            AvailableBenefits = ApplicationState.SubmitNewClaimState.HcsaClaims.FilterCriteria.Benefits.Select(t => t).ToList();
            AvailableMembers = ApplicationState.SubmitNewClaimState.HcsaClaims.FilterCriteria.Members.Select(t => t).ToList();

            var authText = StringResources.GetNonPropertyField("AllMembersText");
            // The "all" entry must stay at index 0; ComposeNewFilter and the CurrentFilter setter
            // treat the first entry as "no restriction".
            AvailableMembers.Insert(0, authText);
            SelectedMember = authText;

            authText = StringResources.GetNonPropertyField("AllBenefitsText");
            AvailableBenefits.Insert(0, authText);
            SelectedBenefit = authText;
        }

        public Action<HcsaClaimFilter> ApplyCallback { get; set; }
        public Action ResetCallback { get; set; }

        public HcsaClaimFilter CurrentFilter
        {
            get
            {
                return _CurrentFilter;
            }
            set
            {
                _CurrentFilter = value;
                // value must not be null. A name found in the criteria is restored; otherwise, for
                // example when PatientName is null after a reset, the picker falls back to the
                // "all" entry.
                SelectedMember = ApplicationState.SubmitNewClaimState.HcsaClaims.FilterCriteria.Members.FirstOrDefault(t => t.Equals(value.PatientName));
                if (SelectedMember == null)
                    SelectedMember = AvailableMembers.FirstOrDefault();

                // Same fallback as for members: an unknown or null ClaimType selects the "all"
                // entry.
                SelectedBenefit = ApplicationState.SubmitNewClaimState.HcsaClaims.FilterCriteria.Benefits.FirstOrDefault(t => t.Equals(value.ClaimType));
                if (SelectedBenefit == null)
                    SelectedBenefit = AvailableBenefits.FirstOrDefault();
            }
        }

        public DateTime StartMaximumDate
        {
            get { return _StartMaximumDate; }
            set
            {

                SetProperty(ref this._StartMaximumDate, value, nameof(StartMaximumDate), null);
            }
        }

        public DateTime EndMaximumDate
        {
            get { return _EndMaximumDate; }
            set
            {
                SetProperty(ref this._EndMaximumDate, value, nameof(EndMaximumDate), null);
            }
        }

        public DateTime EndMinimumDate
        {
            get { return _EndMinimumDate; }
            set
            {
                SetProperty(ref this._EndMinimumDate, value, nameof(EndMinimumDate), null);
            }
        }

        public string SelectedMember
        {
            get
            {
                return this._SelectedMember;
            }
            set
            {
                SetProperty(ref this._SelectedMember, value, nameof(SelectedMember), null);
            }
        }

        public string SelectedBenefit
        {
            get
            {
                return this._SelectedBenefit;
            }
            set
            {
                SetProperty(ref this._SelectedBenefit, value, nameof(SelectedBenefit), null);
            }
        }

        public string SelectedStartDate
        {
            get
            {
                return _SelectedStartDate;
            }
            set
            {
                SetProperty(ref this._SelectedStartDate, value, nameof(SelectedStartDate), null);
                // Clearing the start date lifts the end date's lower bound. A parsable start date
                // becomes the earliest allowed end date, and text that does not parse leaves the
                // bound unchanged.
                if (SelectedStartDate == "")
                {
                    EndMinimumDate = DateTime.MinValue;
                    return;
                }
                if (DateTime.TryParseExact(SelectedStartDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime startDate))
                {
                    EndMinimumDate = startDate;
                }
            }
        }

        public SymeFen.Mobile.Controls.Validation SelectedStartDateValidation
        {
            get
            {
                return _SelectedStartDateValidation;
            }
            set
            {
                SetProperty(ref this._SelectedStartDateValidation, value, nameof(SelectedStartDateValidation), null);
            }
        }

        public string SelectedEndDate
        {
            get
            {
                return _SelectedEndDate;
            }
            set
            {
                SetProperty(ref this._SelectedEndDate, value, nameof(SelectedEndDate), null);
                // Clearing the end date sets the start date's upper bound back to today; a
                // parsable end date becomes the latest allowed start date.
                if (SelectedEndDate == "")
                {
                    StartMaximumDate = DateTime.Today;
                    return;
                }
                if (DateTime.TryParseExact(SelectedEndDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime endDate))
                {
                    StartMaximumDate = endDate;
                }
            }
        }

        public SymeFen.Mobile.Controls.Validation SelectedEndDateValidation
        {
            get
            {
                return _SelectedEndDateValidation;
            }
            set
            {
                SetProperty(ref this._SelectedEndDateValidation, value, nameof(SelectedEndDateValidation), null);
            }
        }

        public List<string> AvailableMembers { get; set; }



        public List<string> AvailableBenefits { get; set; }



        public Command FilterAppliedTappedCommand
        {
            get
            {
                return this._FilterAppliedTappedCommand ?? (this._FilterAppliedTappedCommand = new Command((Action)(() =>
                {
                    TrackUserInteractionEvent("FilterAppliedTappedCommand");

                    // The filter is applied only when the date order passes validation; otherwise
                    // the page stays open with the validation results shown.
                    if (Validate())
                        ApplyCallback?.Invoke(ComposeNewFilter());
                })));
            }
        }

        public Command ResetFilterTappedCommand
        {
            get
            {
                return this._ResetFilterTappedCommand ?? (this._ResetFilterTappedCommand = new Command((Action)(() =>
                {
                    TrackUserInteractionEvent("ResetFilterTappedCommand");
                    // Only the callback runs; the fields on this view model are not cleared here.
                    ResetCallback?.Invoke();
                })));
            }
        }

        private HcsaClaimFilter ComposeNewFilter()
        {
            var filter = new HcsaClaimFilter
            {
                ClaimType =
                                SelectedBenefit,
                PatientName =
                                SelectedMember
            };

            // Choosing the leading "all" entry sends null, meaning no restriction on that field.
            if (filter.ClaimType.Equals(AvailableBenefits.FirstOrDefault()))
                filter.ClaimType = null;

            if (filter.PatientName.Equals(AvailableMembers.FirstOrDefault()))
                filter.PatientName = null;

            // A start or end date left empty or not matching DefaultDateFormat stays unset in the
            // filter.
            if (DateTime.TryParseExact(SelectedStartDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime startDate))
            {
                filter.StartDate = startDate;
            }

            if (DateTime.TryParseExact(SelectedEndDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime endDate))
            {
                filter.EndDate = endDate;
            }

            return filter;
        }

        protected bool Validate()
        {
            bool result = true;
            // Order is checked only when both dates are filled in and both parse; a single date
            // always passes.
            if (string.IsNullOrEmpty(SelectedEndDate) == false &&
                string.IsNullOrEmpty(SelectedStartDate) == false)
            {

                bool validStartDate = DateTime.TryParseExact(SelectedStartDate, DefaultDateFormat,
                    LocalizationService.CurrentCultureInfo, System.Globalization.DateTimeStyles.AssumeLocal,
                    out DateTime startDate);
                bool validEndDate = DateTime.TryParseExact(SelectedEndDate, DefaultDateFormat,
                    LocalizationService.CurrentCultureInfo, System.Globalization.DateTimeStyles.AssumeLocal,
                    out DateTime endDate);



                if (validStartDate && validEndDate)
                {
                    // The same start-after-end condition is evaluated for each field so each date
                    // picker gets its own validation; for example, start on the 10th and end on
                    // the 5th makes the condition true for both.
                    result &= PerformFieldValidation(() => startDate > endDate, "StartDateError",
                  (v) => this.SelectedStartDateValidation = v);

                    result &= PerformFieldValidation(() => startDate > endDate, "EndDateError",
                      (v) => this.SelectedEndDateValidation = v);
                }
            }

            return result;
        }
    }
}
