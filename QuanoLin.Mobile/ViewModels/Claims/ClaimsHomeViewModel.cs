/*
 * Shows the claims list taken from ApplicationState and reloads it from that state whenever
 * "mobileSummaryChanged" is received. It owns the active ClaimFilterDetails and gives the filter
 * page a clone of it. The filter page calls back ApplyFilter or ResetFilter, and each of these
 * pops the page and fetches again through GetClaims. GetClaims replaces the list and stores the
 * result and filter in ApplicationState. LoadMore moves to the next page and appends to the list.
 * CanLoadMore compares the loaded count with the server's total.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Claims;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Claims
{
    public class ClaimsHomeViewModel : ViewModel<ClaimsHomeViewResources>
    {
        private bool _ClaimListEmptyAfterFilter;
        private bool _ClaimsListVisible;
        private BatchableObservableCollection<ClaimItemObservable> _ClaimItems;
        private bool _ClaimsLoading;
        private Command<ClaimItemObservable> _ClaimItemTappedCommand;
        private Command _SubmitClaimTappedCommand;
        private Command _SubmitClaimFromEmptyTappedCommand;
        private Command _FilterTappedCommand;
        private Command _ClearFilterTappedCommand;
        private Command _LoadMoreTappedCommand;
        private Command _ListRefreshCommand;

        public ClaimsHomeViewModel() : base()
        {
            // Fills the list from cached state right away, so the page shows claims without
            // waiting on a request.
            LoadFromState();

            // The subscription stays active until UnsubscribeFromMessages is called.
            MessagingManager.Subscribe(this, "mobileSummaryChanged", (mm) =>
            {
                LoadFromState();
            });
        }

        public override void UnsubscribeFromMessages()
        {
            MessagingManager.Unsubscribe(this, "mobileSummaryChanged");
        }

        /// <summary>
        /// After LoadFromState or ResetClaimFilter this is the same object as
        /// ApplicationState.ClaimFilterDetails, so changes such as PageNumber++ show up there too.
        /// </summary>
        private ClaimFilterDetails ClaimFilterDetails { get; set; }

        public bool ClaimListEmptyAfterFilter
        {
            get => _ClaimListEmptyAfterFilter;
            set => SetProperty(ref _ClaimListEmptyAfterFilter, value);
        }

        public bool ClaimsListVisible
        {
            get => _ClaimsListVisible;
            set => SetProperty(ref _ClaimsListVisible, value);
        }
        public BatchableObservableCollection<ClaimItemObservable> ClaimItems
        {
            get => _ClaimItems;
            set => SetProperty(ref _ClaimItems, value);
        }
        public bool ClaimsLoading
        {
            get => _ClaimsLoading;
            set => SetProperty(ref _ClaimsLoading, value);
        }

        public Command<ClaimItemObservable> ClaimItemTappedCommand
        {
            get
            {
                return _ClaimItemTappedCommand ?? (_ClaimItemTappedCommand = new Command<ClaimItemObservable>(async (claim) =>
                {
                    TrackUserInteractionEvent(nameof(ClaimItemTappedCommand));
                    // Only pending claims that have receipts open the receipt view; every other
                    // claim opens the standard details view.
                    if (claim.IsPending && claim.HasReceipts)
                    {
                        await Navigation.PushAsync(new ClaimDetailsReceiptView(claim));
                    }
                    else
                    {
                        await Navigation.PushAsync(new ClaimDetailsView(claim));
                    }
                }));
            }
        }
        public Command SubmitClaimTappedCommand
        {
            get
            {
                return _SubmitClaimTappedCommand ?? (_SubmitClaimTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(SubmitClaimTappedCommand));
                    await SubmitClaimTappedInternal();
                }));
            }
        }

        public Command SubmitClaimFromEmptyTappedCommand
        {
            get
            {
                return _SubmitClaimFromEmptyTappedCommand ?? (_SubmitClaimFromEmptyTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(SubmitClaimFromEmptyTappedCommand));
                    await SubmitClaimTappedInternal();
                }));
            }
        }

        public Command FilterTappedCommand
        {
            get
            {
                return _FilterTappedCommand ?? (_FilterTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(FilterTappedCommand));
                    // Passing a clone means edits on the filter page do not touch the active
                    // filter. ApplyFilter clones the result again.
                    await Navigation.PushAsync(new ClaimFilterView(ApplyFilter, ResetFilter, ClaimFilterDetails.Clone()));
                }));
            }
        }

        public Command ClearFilterTappedCommand
        {
            get
            {
                return _ClearFilterTappedCommand ?? (_ClearFilterTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(ClearFilterTappedCommand));
                    ResetClaimFilter();
                    await GetClaims();
                }));
            }
        }

        public Command LoadMoreTappedCommand
        {
            get
            {
                return _LoadMoreTappedCommand ?? (_LoadMoreTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(LoadMoreTappedCommand));
                    IsBusy = true;
                    try
                    {
                        // The page number is advanced before the request, so the request asks for
                        // the next page.
                        ClaimFilterDetails.PageNumber++;
                        var claimsResult = await ApiServicesManager.Default.ClaimsApiService.GetClaims(ClaimFilterDetails);

                        // Runs before the empty check, so the advanced page number is saved even
                        // when the page comes back empty.
                        ApplicationState.ClaimFilterDetails = ClaimFilterDetails;

                        // An empty page ends paging and adds nothing to the list.
                        if (claimsResult.ClaimsList.Count == 0)
                        {
                            CanLoadMore = false;
                            return;
                        }

                        ClaimItems.AddRange(claimsResult.ClaimsList.ToObservable(StringResources));
                        // For example, with 40 claims shown and a total of 45, a page of 5 brings
                        // the count to 45 and stops further loading.
                        if (ClaimItems.Count == claimsResult.TotalClaims)
                        {
                            CanLoadMore = false;
                        }
                    }
                    catch (ApiException ex)
                    {
                        // Clears busy before the handler runs; finally clears it again.
                        IsBusy = false;
                        HandleApiException(ex);
                    }
                    catch (Exception ex)
                    {
                        // Shows the error to the user, then logs it to App Center Crashes.
                        await DisplayAlert("Claims Error", $"Unable to download claims, following error occured and has been logged.\r\nError:{ex.Message}");
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
            }
        }

        public Command ListRefreshCommand
        {
            get
            {
                return _ListRefreshCommand ?? (_ListRefreshCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(ListRefreshCommand));
                    // Pull-to-refresh discards any active filter and reloads with a fresh default
                    // filter.
                    ResetClaimFilter();
                    await GetClaims();
                }));
            }
        }

        /// <summary>
        /// Declared async void because it is handed over as an Action callback. GetClaims catches
        /// its own exceptions. The page is popped first so the list is visible while ClaimsLoading
        /// is set.
        /// </summary>
        private async void ApplyFilter(ClaimFilterDetails claimFilterDetails)
        {
            ClaimFilterDetails = claimFilterDetails.Clone();

            await Navigation.PopAsync();

            await GetClaims();
        }

        private async void ResetFilter()
        {
            ResetClaimFilter();

            await Navigation.PopAsync();

            await GetClaims();
        }

        private async System.Threading.Tasks.Task GetClaims()
        {
            ClaimsLoading = true;
            try
            {
                // Reset before the request, so paging stays off if the request fails or returns
                // nothing.
                CanLoadMore = false;
                ClaimListEmptyAfterFilter = false;

                var claimsResult = await ApiServicesManager.Default.ClaimsApiService.GetClaims(ClaimFilterDetails);

                // An empty result clears the list and shows the empty-after-filter state.
                // ApplicationState.Claims and the saved filter keep their earlier values in this
                // case.
                if (claimsResult.ClaimsList.Count == 0)
                {
                    ClaimItems.Clear();
                    ClaimListEmptyAfterFilter = true;
                    return;
                }

                ApplicationState.Claims = claimsResult;
                ApplicationState.ClaimFilterDetails = ClaimFilterDetails;

                // replaceAll swaps the whole list instead of appending, unlike LoadMore.
                ClaimItems.AddRange(claimsResult.ClaimsList.ToObservable(StringResources), replaceAll: true);

                // For example, a total of 45 with 20 returned gives true; a total of 20 with 20
                // returned gives false.
                CanLoadMore = ApplicationState.Claims.TotalClaims != ApplicationState.Claims.ClaimsList.Count;
            }
            catch (ApiException ex)
            {
                HandleApiException(ex);
            }
            catch (Exception ex)
            {
                await DisplayAlert("Claims Error", $"Unable to download claims, following error occured and has been logged.\r\nError:{ex.Message}");
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
            finally
            {
                ClaimsLoading = false;
            }
        }

        private void ResetClaimFilter()
        {
            ClaimFilterDetails = new ClaimFilterDetails();
            ApplicationState.ClaimFilterDetails = ClaimFilterDetails;
        }

        private void LoadFromState()
        {
            // Assigns a new collection, replacing any page-appended items with the cached list.
            ClaimItems = ApplicationState.Claims.ClaimsList.ToObservable(StringResources);
            // Set only here, so GetClaims does not change whether the list is visible.
            ClaimsListVisible = ApplicationState.Claims.TotalClaims > 0;
            CanLoadMore = ApplicationState.Claims.TotalClaims != ApplicationState.Claims.ClaimsList.Count;
            // Takes the state's filter object by reference, not as a copy.
            ClaimFilterDetails = ApplicationState.ClaimFilterDetails;
        }
    }
}
