/*
 * Builds the benefit summary list for the primary member and, when the member has dependents, one
 * list per dependent plus a matching list of names for selection. The constructor subscribes to
 * the "benefitSummarySelected" message, which reloads from cache when benefits are available.
 * UnsubscribeFromMessages removes that subscription. DependentSelectedCommand swaps the shown list
 * by index into BenefitSummaryList, and BenefitTapped opens the details page for one summary.
 */
using Microsoft.AppCenter.Analytics;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Coverage;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class BenefitsViewModel : ViewModel<BenefitsViewResources>
    {
        private BatchableObservableCollection<MemberBenefitSummaryObservable> _CurrentMemberBenefitSummary;
        public BatchableObservableCollection<MemberBenefitSummaryObservable> CurrentMemberBenefitSummary
        {
            get => _CurrentMemberBenefitSummary;
            set => SetProperty(ref _CurrentMemberBenefitSummary, value);
        }

        /// <summary>
        /// Its index lines up with DependentNames: entry 0 is the primary member, then each
        /// dependent in the order of MemberSummary.Dependents. It is rebuilt only when dependents
        /// exist.
        /// </summary>
        public System.Collections.Generic.List<BatchableObservableCollection<MemberBenefitSummaryObservable>> BenefitSummaryList;

        private BatchableObservableCollection<string> _DependentNames;
        public BatchableObservableCollection<String> DependentNames
        {
            get => _DependentNames;
            set => SetProperty(ref _DependentNames, value);
        }

        private String _PrimaryName = "";
        public String PrimaryName
        {
            get => _PrimaryName;
            set => SetProperty(ref _PrimaryName, value);
        }

        private bool _HasDependents;
        public bool HasDependents
        {
            get => _HasDependents;
            set => SetProperty(ref _HasDependents, value);
        }

        public BenefitsViewModel()
        {
            // The reload passes useCache true, so a message can be answered without a fresh
            // request when the service has cached data.
            MessagingManager.Subscribe(this, "benefitSummarySelected", (obj) =>
            {
                if (SingletonManager<ApplicationState>.Default.MemberSummary.IsBenefitsAvailable)
                {
                    LoadBenefits(true);
                }
            });
        }

        /// <summary>
        /// Removes the subscription made in the constructor, so this instance stops reloading on
        /// later messages.
        /// </summary>
        public override void UnsubscribeFromMessages()
        {
            MessagingManager.Unsubscribe(this, "benefitSummarySelected");
        }

        private Command<MemberBenefitSummaryObservable> _BenefitTapped;
        public Command<MemberBenefitSummaryObservable> BenefitTapped
        {
            get
            {
                return _BenefitTapped ?? (_BenefitTapped = new Command<MemberBenefitSummaryObservable>(async (sum) =>
                {
                    TrackUserInteractionEvent("BenefitTapped");
                    await Navigation.PushAsync(new BenefitDetailsView(sum));
                }));
            }
        }

        private Command<int> _DependentSelectedCommand;

        public Command<int> DependentSelectedCommand
        {
            get
            {
                // The index is the position in DependentNames. For example, with two dependents, 0
                // is the primary member and 2 is the second dependent.
                return _DependentSelectedCommand ?? (_DependentSelectedCommand = new Command<int>((index) =>
                {
                    TrackUserInteractionEvent("DependentSelectedCommand");
                    // Clearing the list first means bound views see it go empty before the chosen
                    // list is assigned.
                    CurrentMemberBenefitSummary = null;
                    CurrentMemberBenefitSummary = BenefitSummaryList[index];
                }));
            }
        }

        /// <summary>
        /// Returns early, with IsBusy untouched, when the member has no benefits. useCache is
        /// passed through to the API call.
        /// </summary>
        public async void LoadBenefits(bool useCache = false)
        {
            if (!SingletonManager<ApplicationState>.Default.MemberSummary.IsBenefitsAvailable)
                return;

            try
            {
                IsBusy = true;
                var benefitSummaryItems = await ApiServicesManager.Default.MemberApiService.GetBenefitSummary(useCache);
                var insuredDepId = this.ApplicationState.MemberSummary.InsuredDependentId;
                PrimaryName = this.ApplicationState.MemberSummary.FirstName + " " + this.ApplicationState.MemberSummary.MiddleName + " " + this.ApplicationState.MemberSummary.LastName;
                // The primary member's list is built from the full item set, keyed by the insured
                // dependent id. Each dependent's list below is built from the same items with that
                // dependent's DepId.
                CurrentMemberBenefitSummary = benefitSummaryItems.ToObservable(insuredDepId, StringResources);
                var dependents = this.ApplicationState.MemberSummary.Dependents;

                // For example, with two dependents the result is 3 lists and 3 names: the primary
                // member first, then each dependent.
                if (benefitSummaryItems != null && dependents?.Count > 0)
                {
                    HasDependents = true;
                    BenefitSummaryList = new System.Collections.Generic.List<BatchableObservableCollection<MemberBenefitSummaryObservable>>();
                    BenefitSummaryList.Add(CurrentMemberBenefitSummary);
                    DependentNames = new BatchableObservableCollection<string>();
                    DependentNames.Add(PrimaryName);

                    foreach (var dep in dependents)
                    {
                        var depdId = dep.DepId;
                        var depList = benefitSummaryItems.ToObservable(depdId, StringResources);
                        BenefitSummaryList.Add(depList);
                        DependentNames.Add(dep.FirstName + " " + dep.MiddleName + " " + dep.LastName);
                    }
                }
                else
                {
                    // BenefitSummaryList and DependentNames are left as they were; only the flag
                    // is reset.
                    HasDependents = false;
                }
            }
            catch (SymeFen.Mobile.Core.ApiException ape)
            {
                // The retry action repeats the load with the same useCache value.
                HandleApiException(ape, () => { LoadBenefits(useCache); });
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", "Unable to load benefits, following error occured and has been logged.\r\nError:" + ex.Message);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
