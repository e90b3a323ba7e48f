/*
 * Drives the home screen, reading from the shared application state: a greeting chosen by time of
 * day, claim counts per status, the health care spending account balance, an optional pension
 * total and the benefit paid summary. The constructor loads from state, subscribes to
 * "mobileSummaryChanged" so that each such message reloads the same values, and starts the pension
 * request. UnsubscribeFromMessages removes that subscription. Tap commands push claim lists,
 * switch tabs of the root tabbed page, or clear stored preferences and cache, and the refresh
 * command fetches the member summary again from the API.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Data.Models.Pension;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Coverage;
using QuanoLin.Mobile.Views.Home;
using Xamarin.Essentials;
using Xamarin.Forms;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using QuanoLin.Data.Models;
using Microsoft.AppCenter.Crashes;

namespace QuanoLin.Mobile.ViewModels
{
    public class HomeViewModel : ViewModel<HomeViewResources>
    {
        public HomeViewModel()
        {
            // State is loaded before subscribing, so the page has values even if no summary
            // message ever arrives.
            ShowNavigationBackButton = false;
            LoadFromState();
            MessagingManager.Subscribe(this, "mobileSummaryChanged", (MessagingManager mm) =>
            {
                LoadFromState();
            });

            // This call is not awaited, so the constructor returns while the pension request runs,
            // and its results arrive later through property change notifications.
            LoadPensionSummary();
        }

        /// <summary>
        /// Does nothing unless the member summary marks pension as available. On success, the total
        /// contribution is formatted with ToCurrency and the pension section is shown. On an
        /// ApiException, the base handler gets a retry that calls this method again. Any other
        /// exception is only reported to App Center Crashes, leaving ShowPensionSection as it was.
        /// IsBusy is cleared in every case.
        /// </summary>
        async Task LoadPensionSummary()
        {
            if (SingletonManager<ApplicationState>.Default.MemberSummary.IsPensionAvailable)
            {
                try
                {
                    IsBusy = true;
                    PensionDetails pensionDetails = await  ApiServicesManager.Default.MemberApiService.GetPension(true);
                    StringResources.TotalPensionContributionText = StringResources.TotalPensionContributionText;
                    TotalPensionContribution = pensionDetails.TotalContribution.Amount.ToCurrency();
                    ShowPensionSection = true;
                }
                catch (SymeFen.Mobile.Core.ApiException e)
                {
                    HandleApiException(e, async () => await LoadPensionSummary());
                }
                catch (Exception exp)
                {
                    Crashes.TrackError(exp);
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Removes the constructor's "mobileSummaryChanged" subscription, after which summary
        /// messages no longer reload this view model.
        /// </summary>
        public override void UnsubscribeFromMessages()
        {
            MessagingManager.Unsubscribe(this, "mobileSummaryChanged");
        }


        string _TotalPensionContribution = "";
        public string TotalPensionContribution
        {
            get { return _TotalPensionContribution; }
            set { SetProperty(ref _TotalPensionContribution, value); }
        }

        /// <summary>
        /// Turned on only after a successful pension load and never turned off here.
        /// </summary>
        bool _ShowPensionSection = false;
        public bool ShowPensionSection
        {
            get { return _ShowPensionSection; }
            set { SetProperty(ref _ShowPensionSection, value); }
        }

        string _ApprovedText = "";
        public string ApprovedText
        {
            get { return _ApprovedText; }
            set { SetProperty(ref _ApprovedText, value); }
        }

        string _PendingText = "";
        public string PendingText
        {
            get { return _PendingText; }
            set { SetProperty(ref _PendingText, value); }
        }

        string _RejectedText = "";
        public string RejectedText
        {
            get { return _RejectedText; }
            set { SetProperty(ref _RejectedText, value); }
        }

        string _ReversedText = "";
        public string ReversedText
        {
            get { return _ReversedText; }
            set { SetProperty(ref _ReversedText, value); }
        }

        string _WelcomeMessage = "";
        public string WelcomeMessage
        {
            get { return _WelcomeMessage; }
            set { SetProperty(ref _WelcomeMessage, value); }
        }

        /// <summary>
        /// Starts with the evening image, the same one as the else branch of
        /// GenerateWelcomeMessage, until state is first loaded.
        /// </summary>
        string _WelcomeImage = "resource://QuanoLin.Mobile.Images.Home.evening.svg";
        public string WelcomeImage
        {
            get { return _WelcomeImage; }
            set { SetProperty(ref _WelcomeImage, value); }
        }

        /// <summary>
        /// Shown only when HcsaVisible is true. SetupText overwrites it only when the account is
        /// available, so otherwise it keeps its last value.
        /// </summary>
        string _HcsaAmount = "0.00";
        public string HcsaAmount
        {
            get { return _HcsaAmount; }
            set { SetProperty(ref _HcsaAmount, value); }
        }

        bool _HcsaVisible = false;
        public bool HcsaVisible
        {
            get { return _HcsaVisible; }
            set { SetProperty(ref _HcsaVisible, value); }
        }

        /// <summary>
        /// Replaced as a whole from the application state on every LoadFromState call.
        /// </summary>
        BenefitPaidSummary _BenefitPaidSummary = null;
        public BenefitPaidSummary BenefitPaidSummary
        {
            get { return _BenefitPaidSummary; }
            set { SetProperty(ref _BenefitPaidSummary, value); }
        }



        Xamarin.Forms.Command _ApprovedItemTappedCommand;
        public Xamarin.Forms.Command ApprovedItemTappedCommand
        {
            get
            {
                // Each status command converts that status's claims from the claims summary into
                // observables and pushes a ClaimActivityItemsView titled with the matching
                // resource text. The other three commands below differ only in which list and
                // title they use.
                return _ApprovedItemTappedCommand ?? (_ApprovedItemTappedCommand = new Xamarin.Forms.Command(async () =>
                {
                    TrackUserInteractionEvent("ApprovedItemTappedCommand");
                    await Navigation.PushAsync(new ClaimActivityItemsView(ApplicationState.ClaimsSummary.ApprovedClaims.ToObservable(StringResources), StringResources.GetNonPropertyField("approvedText")));
                }));
            }
        }

        Xamarin.Forms.Command _PendingItemTappedCommand;
        public Xamarin.Forms.Command PendingItemTappedCommand
        {
            get
            {
                return _PendingItemTappedCommand ?? (_PendingItemTappedCommand = new Xamarin.Forms.Command(async () =>
                {
                    TrackUserInteractionEvent("PendingItemTappedCommand");
                    await Navigation.PushAsync(new ClaimActivityItemsView(ApplicationState.ClaimsSummary.PendingClaims.ToObservable(StringResources), StringResources.GetNonPropertyField("pendingText")));
                }));
            }
        }

        Xamarin.Forms.Command _RejectedItemTappedCommand;
        public Xamarin.Forms.Command RejectedItemTappedCommand
        {
            get
            {
                return _RejectedItemTappedCommand ?? (_RejectedItemTappedCommand = new Xamarin.Forms.Command(async () =>
                {
                    TrackUserInteractionEvent("RejectedItemTappedCommand");
                    await Navigation.PushAsync(new ClaimActivityItemsView(ApplicationState.ClaimsSummary.RejectedClaims.ToObservable(StringResources), StringResources.GetNonPropertyField("rejectedText")));
                }));
            }
        }

        Xamarin.Forms.Command _ReversedItemTappedCommand;
        public Xamarin.Forms.Command ReversedItemTappedCommand
        {
            get
            {
                return _ReversedItemTappedCommand ?? (_ReversedItemTappedCommand = new Xamarin.Forms.Command(async () =>
                {
                    TrackUserInteractionEvent("ReversedItemTappedCommand");
                    await Navigation.PushAsync(new ClaimActivityItemsView(ApplicationState.ClaimsSummary.ReversedClaims.ToObservable(StringResources), StringResources.GetNonPropertyField("reversedText")));
                }));
            }
        }

        Xamarin.Forms.Command _ClearAllCacheTappedCommand;
        public Xamarin.Forms.Command ClearAllCacheTappedCommand
        {
            get
            {
                // Nothing in this view model is reloaded after the three stores are emptied, so
                // bound values stay as they were.
                return _ClearAllCacheTappedCommand ?? (_ClearAllCacheTappedCommand = new Xamarin.Forms.Command(() =>
                {
                    TrackUserInteractionEvent("ClearAllCacheTappedCommand");
                    // Clears Xamarin Preferences
                    Preferences.Clear(AppInfo.PackageName + ".xamarinessentials.versiontracking");

                    // Clears Rel Preferences
                    SingletonManager<AppPreferences>.Default.Clear();

                    // Clear Monkey Cache
                    MonkeyCache.SQLite.Barrel.Current.EmptyAll();

                }));
            }
        }


        Command _SubmitClaimTappedCommand;
        public Command SubmitClaimTappedCommand
        {
            get
            {
                // Logs the tap, then awaits SubmitClaimTappedInternal; the command's task
                // completes when that call does.
                return _SubmitClaimTappedCommand ?? (_SubmitClaimTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent("SubmitClaimTappedCommand");
                    await SubmitClaimTappedInternal(); 
                }));
            }
        }

        Command _HcsaTappedCommand;
        public Command HcsaTappedCommand
        {
            get
            {
                return _HcsaTappedCommand ?? (_HcsaTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent("HcsaTappedCommand");
                    // Does nothing when there is no main page or its root is not a TabbedPage.
                    // Otherwise the third child (index 2) is selected and, as a CoverageHomeView,
                    // opens its HCSA tab.
                    var tabbedPage = ((NavigationPage)Application.Current?.MainPage)?.RootPage as TabbedPage;
                    if(tabbedPage != null)
                    {
                        tabbedPage.CurrentPage = tabbedPage.Children[2];
                        ((tabbedPage.CurrentPage) as CoverageHomeView).SelectHcsaTab();
                    }
                      
                }));
            }
        }

        Command _PensionTappedCommand;
        public Command PensionTappedCommand
        {
            get
            {
                return _PensionTappedCommand ?? (_PensionTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent("PensionTappedCommand");
                    // Performs the same tab switch as the HCSA command, but opens the pension tab
                    // of the coverage view instead.
                    var tabbedPage = ((NavigationPage)Application.Current?.MainPage)?.RootPage as TabbedPage;
                    if (tabbedPage != null)
                    {
                        tabbedPage.CurrentPage = tabbedPage.Children[2];
                        ((tabbedPage.CurrentPage) as CoverageHomeView).SelectPensionTab();
                    }
                }));
            }
        }

        Command _RefreshSummaryCommand;
        public Command RefreshSummaryCommand
        {
            get
            {
                // Requests a fresh mobile summary and then sends the summary-updated message. An
                // ApiException is handed to the base handler with a retry that executes this
                // command again. Any other failure shows an alert with the exception message and
                // is reported to App Center. IsBusy is reset in every case.
                return _RefreshSummaryCommand ?? (_RefreshSummaryCommand = new Command(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        var memberSummary = await ApiServicesManager.Default.MemberApiService.GetMobileSummary();
                        MessagingManager.SendMobileSummaryUpdated();
                    }
                    catch (ApiException e)
                    {
                        HandleApiException(e, () => RefreshSummaryCommand.Execute(null));
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Error", "Unable to submit claim, following error occured and has been logged.\r\nError:" + ex.Message);
                        Crashes.TrackError(ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
            }
        }


        /// <summary>
        /// Picks the greeting text and image from the local hour: 4 to 11 is morning, 12 to 16 is
        /// afternoon, and everything else is evening, so both 3 a.m. and 17:00 fall into the
        /// evening branch. The member's first name fills the resource format string.
        /// </summary>
        void GenerateWelcomeMessage()
        {
            int time = DateTime.Now.Hour;

            if (time >= 4 && time < 12)
            {
                WelcomeMessage = String.Format(StringResources.GetNonPropertyField("welcomeMorningText"), ApplicationState.MemberSummary.FirstName);
                WelcomeImage = "resource://QuanoLin.Mobile.Images.Home.morning.svg";
            }
            else if (time >= 12 && time < 17)
            {
                WelcomeMessage = String.Format(StringResources.GetNonPropertyField("welcomeAfternoonText"), ApplicationState.MemberSummary.FirstName);
                WelcomeImage = "resource://QuanoLin.Mobile.Images.Home.afternoon.svg";
            }
            else
            {
                WelcomeMessage = String.Format(StringResources.GetNonPropertyField("welcomeEveningText"), ApplicationState.MemberSummary.FirstName);
                WelcomeImage = "resource://QuanoLin.Mobile.Images.Home.evening.svg";
            }
        }

        void SetupText()
        {
            // With no member summary nothing is updated, so the previous texts remain.
            if (ApplicationState.MemberSummary != null)
            {
                GenerateWelcomeMessage();

                // Each label is the status resource text followed by the claim count in
                // parentheses; for example, a label "L" with 3 claims becomes "L (3)".
                ApprovedText = String.Format("{0} ({1})", StringResources.GetNonPropertyField("approvedText"), ApplicationState.ClaimsSummary.ApprovedClaims.Count);
                PendingText = String.Format("{0} ({1})", StringResources.GetNonPropertyField("pendingText"), ApplicationState.ClaimsSummary.PendingClaims.Count);
                RejectedText = String.Format("{0} ({1})", StringResources.GetNonPropertyField("rejectedText"), ApplicationState.ClaimsSummary.RejectedClaims.Count);
                ReversedText = String.Format("{0} ({1})", StringResources.GetNonPropertyField("reversedText"), ApplicationState.ClaimsSummary.ReversedClaims.Count);

               
                HcsaVisible = ApplicationState.MemberSummary.IsHCSAAvailable;
                if(HcsaVisible)
                {
                    HcsaAmount = ApplicationState.MemberSummary.HealthCareSpendingAccountBalance.ToCurrency();
                }
            }


        }

        /// <summary>
        /// Runs at construction and on each "mobileSummaryChanged" message. The texts are rebuilt
        /// before the benefit paid summary is copied from state.
        /// </summary>
        void LoadFromState()
        {
            SetupText();

            BenefitPaidSummary = ApplicationState.BenefitPaidSummary;
        }
    }
}
