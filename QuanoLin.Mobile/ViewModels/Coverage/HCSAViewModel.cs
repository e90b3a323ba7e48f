/*
 * Shows the member's HCSA summary for each benefit period and lets the user switch periods or open
 * the claim history. The constructor subscribes to a selection message that triggers a cached
 * reload, and UnsubscribeFromMessages removes that subscription. LoadHCSASummaries fetches all
 * periods and builds a parallel list of period labels. It then selects the first period and copies
 * its figures into flat bindable properties. The period command repeats that copy for whichever
 * index is chosen.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Views.Coverage;
using Microsoft.AppCenter.Crashes;
using SymeFen.Mobile.Core;
using System;
using Xamarin.Forms;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class HCSAViewModel : ViewModel<HCSAViewResources>
    {
        public HCSAViewModel()
        {
            // The load only runs when the member summary reports HCSA available, and it passes
            // true so a cached result may be used.
            MessagingManager.Subscribe(this, "hcsaSummarySelected", (obj) =>
            {
                if(SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable)
                    LoadHCSASummaries(true);
            });
        }

        public override void UnsubscribeFromMessages()
        {
            MessagingManager.Unsubscribe(this, "hcsaSummarySelected");
        }

        #region Commands
        Command _viewClaimHistoryTappedCommand;
        public Command ViewClaimHistoryTappedCommand
        {
            get
            {
                return _viewClaimHistoryTappedCommand ??
                       (_viewClaimHistoryTappedCommand = new Command(
                           async () =>
                           {
                               TrackUserInteractionEvent("ViewClaimHistoryTappedCommand");
                               // This relies on a period already having been selected by a
                               // completed load; the current period's claim list is handed to the
                               // pushed page.
                               await Navigation.PushAsync(new ClaimsHistoryView(CurrentPeriodSumnary.HCSASummary.ClaimsHistory));
                           }));
            }
        }
        Command<int> _BenefitPeriodSelectedCommand;
        public Command<int> BenefitPeriodSelectedCommand
        {
            get
            {
                return _BenefitPeriodSelectedCommand ??
                       (_BenefitPeriodSelectedCommand = new Command<int>((index) =>
                       {
                           TrackUserInteractionEvent("BenefitPeriodSelectedCommand");
                           //solves issue of data being lost after selecting another year
                           CurrentPeriodSumnary = null;
                           CurrentPeriodSumnary = HCSASummaries[index];
                           AllocationAmount = CurrentPeriodSumnary.AllocationAmount;
                           CarriedForwardBalance = CurrentPeriodSumnary.CarriedForwardBalance;
                           PercentageSpent = CurrentPeriodSumnary.PercentageSpent;
                           AvailableAmount = CurrentPeriodSumnary.AvailableAmount;
                           SpentAmount = CurrentPeriodSumnary.SpentAmount;
                           // Claim history counts as available only when the list exists and has
                           // at least one entry; null and empty both give false.
                           IsClaimHistoryAvailable = CurrentPeriodSumnary.HCSASummary.ClaimsHistory != null && CurrentPeriodSumnary.HCSASummary.ClaimsHistory.Count > 0;
                       }));
            }
        }
        #endregion


        /// <summary>
        /// Declared async void so callers such as the message handler can start it without
        /// awaiting; exceptions are caught inside and do not reach the caller.
        /// </summary>
        public async void LoadHCSASummaries(bool useCache = false)
        {
            // The check is repeated here, as well as in the subscriber, so direct callers also get
            // nothing when HCSA is unavailable.
            if (!SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable)
                return;

            try
            {
                IsBusy = true;

                // The useCache flag goes straight to the API call, and the results replace the
                // whole collection.
                HCSASummaries = (await ApiServicesManager.Default.MemberApiService.GetHCSASummary(useCache)).ToObservable(StringResources);

                BenefitPeriods = new BatchableObservableCollection<string>();
                foreach (var period in HCSASummaries)
                {
                    BenefitPeriods.Add(period.BenefitPeriod);
                }

                // The first period becomes the default selection, so the result needs at least one
                // period; an empty result throws here and is reported by the general catch.
                CurrentPeriodSumnary = HCSASummaries[0];
                CurrentPeriod = BenefitPeriods[0];

                // This is the same figure copy as in BenefitPeriodSelectedCommand, so both must
                // change together when a field is added.
                AllocationAmount = CurrentPeriodSumnary.AllocationAmount;
                CarriedForwardBalance = CurrentPeriodSumnary.CarriedForwardBalance;
                PercentageSpent = CurrentPeriodSumnary.PercentageSpent;
                AvailableAmount = CurrentPeriodSumnary.AvailableAmount;
                SpentAmount = CurrentPeriodSumnary.SpentAmount;
                IsClaimHistoryAvailable = CurrentPeriodSumnary.HCSASummary.ClaimsHistory != null && CurrentPeriodSumnary.HCSASummary.ClaimsHistory.Count > 0;
            }
            catch (ApiException apiException)
            {
                // API errors go to the shared handler, with a callback that reruns this load using
                // the same cache flag.
                HandleApiException(apiException, () => LoadHCSASummaries(useCache));
            }
            catch (Exception ex)
            {
                // Any other failure is shown to the user and also reported to App Center crash
                // tracking.
                await DisplayAlert("Error", $"Unable to load HCSA Summary, following error occured and has been logged.\r\nError:{ex.Message}");
                Crashes.TrackError(ex);
            }
            finally
            {
                // Busy is cleared in finally so it ends on success and on both failure paths.
                IsBusy = false;
            }
        }

        #region Properties

        string _CurrentPeriod = "";
        public string CurrentPeriod
        {
            get { return _CurrentPeriod; }
            set { SetProperty(ref _CurrentPeriod, value); }
        }

        HCSASummaryObservable _CurrentPeriodSumnary;
        public HCSASummaryObservable CurrentPeriodSumnary
        {
            get { return _CurrentPeriodSumnary; }
            set { SetProperty(ref _CurrentPeriodSumnary, value); }
        }

        BatchableObservableCollection<HCSASummaryObservable> _HCSASummaries;
        public BatchableObservableCollection<HCSASummaryObservable> HCSASummaries
        {
            get { return _HCSASummaries; }
            set { SetProperty(ref _HCSASummaries, value); }
        }

        BatchableObservableCollection<string> _BenefitPeriods;
        public BatchableObservableCollection<string> BenefitPeriods
        {
            get { return _BenefitPeriods; }
            set { SetProperty(ref _BenefitPeriods, value); }
        }

        string _AllocationAmount = "";
        public string AllocationAmount
        {
            get { return _AllocationAmount; }
            set { SetProperty(ref _AllocationAmount, value); }
        }

        string _CarriedForwardBalance = "";
        public string CarriedForwardBalance
        {
            get { return _CarriedForwardBalance; }
            set { SetProperty(ref _CarriedForwardBalance, value); }
        }

        double _PercentageSpent = 0;
        public double PercentageSpent
        {
            get { return _PercentageSpent; }
            set { SetProperty(ref _PercentageSpent, value); }
        }

        string _AvailableAmount = "";
        public string AvailableAmount
        {
            get { return _AvailableAmount; }
            set { SetProperty(ref _AvailableAmount, value); }
        }

        string _SpentAmount = "";
        public string SpentAmount
        {
            get { return _SpentAmount; }
            set { SetProperty(ref _SpentAmount, value); }
        }

        /// <summary>
        /// Starts true, so claim history reads as available until the first load decides otherwise.
        /// </summary>
        bool _IsClaimHistoryAvailable = true;
        public bool IsClaimHistoryAvailable
        {
            get { return _IsClaimHistoryAvailable; }
            set { SetProperty(ref _IsClaimHistoryAvailable, value); }
        }
        #endregion
    }
}
