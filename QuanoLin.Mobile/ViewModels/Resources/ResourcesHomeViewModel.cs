/*
 * Backs the resources home screen by copying availability flags from the member summary in the
 * shared ApplicationState singleton into bindable booleans when it is constructed, and by exposing
 * a command for each tile. Most document tiles go through HandleResourcesFileOpen, which asks the
 * resources API for files of one type key. Depending on how many files come back, it shows an
 * alert, opens the one file in the device browser, or pushes a list page. Other tiles push a view
 * or open a link directly. The pension statements tile first refreshes Statements through
 * LoadPensionSummary and then hands that collection to the pushed page.
 */
namespace QuanoLin.Mobile.ViewModels.Resources
{
    #region

    using Data.Models.Pension;
    using Data.Models.FileUrls;
    using Microsoft.AppCenter.Crashes;
    using Models;
    using SymeFen.Mobile.Core;
    using SymeFen.Mobile.Core.Manager;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ViewResources;
    using Views.Coverage;
    using Views.Onboarding;
    using Views.Resources;
    using Views.Settings;
    using Xamarin.Forms;

    #endregion

    public class ResourcesHomeViewModel : Mobile.ViewModels.ViewModel<ResourcesHomeViewResources>
    {
        #region Fields

        /// <summary>
        /// Backing fields for the availability flags; the constructor assigns each one through its
        /// property, and nothing in this class changes them afterwards.
        /// </summary>
        bool _IsGenericDocumentsAvailable;

        bool _IsPensionAvailable;

        bool _IsEHCClaimAvailable;

        bool _IsDrugClaimAvailable;

        bool _IsDentalClaimAvailable;

        bool _IsBenefitStatementAvailable;

        bool _IsOtherAvailable;

        bool _IsBookletAvailable;

        bool _IsTravelAvailable;

        bool _IsSpecialEvaluationAvailable;

        bool _IsPriorAuthAvailable;

        /// <summary>
        /// Command caches: each stays null until its property is first read, then holds the single
        /// instance returned to every later reader.
        /// </summary>
        Command _OtherTappedCommand;

        Command _GenericDocumentsTappedCommand;

        Command _EHCClaimTappedCommand;

        Command _DrugClaimTappedCommand;

        Command _DentalClaimTappedCommand;

        Command _SpecialEvaluationTappedCommand;

        Command _PriorAuthorizationTappedCommand;

        Command _BenefitStatementTappedCommand;

        Command _BenefitCardTappedCommand;

        Command _TravelInformationTappedCommand;

        Command _FAQTappedCommand;

        Command _BookletTappedCommand;

        Command _CoordinationOfBenefitsTappedCommand;

        Command _GettingStartedTappedCommand;

        /// <summary>
        /// Last pension statements loaded by LoadPensionSummary; it is replaced only when the API
        /// returns at least one annual statement.
        /// </summary>
        BatchableObservableCollection<AnnualStatementObservable> _Statements;
        Command _PensionStatementsTappedCommand;
        Command _PensionBookletTappedCommand;

        #endregion

        /// <summary>
        /// Takes a one-time snapshot of the member summary, so the flags do not follow later
        /// changes to ApplicationState unless the setters are called again.
        /// </summary>
        public ResourcesHomeViewModel()
        {
            // Prior authorization and special evaluation are read from the summary itself, while
            // every flag below comes from its MemberResources object.
            IsPriorAuthAvailable = SingletonManager<ApplicationState>.Default.MemberSummary.HasPriorAuthorization;
            IsSpecialEvaluationAvailable =
                SingletonManager<ApplicationState>.Default.MemberSummary.HasSpecialEvaluation;
            IsBenefitStatementAvailable = SingletonManager<ApplicationState>.Default.MemberSummary.MemberResources
                .BenefitStatement;
            IsDentalClaimAvailable =
                SingletonManager<ApplicationState>.Default.MemberSummary.MemberResources.DentalClaimForm;
            IsDrugClaimAvailable =
                SingletonManager<ApplicationState>.Default.MemberSummary.MemberResources.DrugClaimForm;
            IsEHCClaimAvailable = SingletonManager<ApplicationState>.Default.MemberSummary.MemberResources
                .ExtendedHealthCareClaimForm;
            IsTravelAvailable = SingletonManager<ApplicationState>.Default.MemberSummary.MemberResources.Travel;
            IsBookletAvailable = SingletonManager<ApplicationState>.Default.MemberSummary.MemberResources.Booklet;
            IsGenericDocumentsAvailable =
                SingletonManager<ApplicationState>.Default.MemberSummary.MemberResources.GenericDocuments;
            IsOtherAvailable = SingletonManager<ApplicationState>.Default.MemberSummary.MemberResources.Other;
            // This flag comes from the pension booklet resource, whereas LoadPensionSummary checks
            // MemberSummary.IsPensionAvailable, which is a separate value.
            IsPensionAvailable = SingletonManager<ApplicationState>.Default.MemberSummary.MemberResources
                .PensionBooklet;
        }

        #region Properties

        /// <summary>
        /// Each availability property stores its value through the base class SetProperty, so the
        /// view can bind to it to show or hide a tile.
        /// </summary>
        public bool IsGenericDocumentsAvailable
        {
            get { return _IsGenericDocumentsAvailable; }
            set { SetProperty(ref _IsGenericDocumentsAvailable, value); }
        }

        public bool IsPensionAvailable
        {
            get { return _IsPensionAvailable; }
            set { SetProperty(ref _IsPensionAvailable, value); }
        }

        public bool IsEHCClaimAvailable
        {
            get { return _IsEHCClaimAvailable; }
            set { SetProperty(ref _IsEHCClaimAvailable, value); }
        }

        public bool IsDrugClaimAvailable
        {
            get { return _IsDrugClaimAvailable; }
            set { SetProperty(ref _IsDrugClaimAvailable, value); }
        }

        public bool IsDentalClaimAvailable
        {
            get { return _IsDentalClaimAvailable; }
            set { SetProperty(ref _IsDentalClaimAvailable, value); }
        }

        public bool IsBenefitStatementAvailable
        {
            get { return _IsBenefitStatementAvailable; }
            set { SetProperty(ref _IsBenefitStatementAvailable, value); }
        }

        public bool IsOtherAvailable
        {
            get { return _IsOtherAvailable; }
            set { SetProperty(ref _IsOtherAvailable, value); }
        }

        public bool IsBookletAvailable
        {
            get { return _IsBookletAvailable; }
            set { SetProperty(ref _IsBookletAvailable, value); }
        }

        public bool IsTravelAvailable
        {
            get { return _IsTravelAvailable; }
            set { SetProperty(ref _IsTravelAvailable, value); }
        }

        public bool IsSpecialEvaluationAvailable
        {
            get { return _IsSpecialEvaluationAvailable; }
            set { SetProperty(ref _IsSpecialEvaluationAvailable, value); }
        }

        public bool IsPriorAuthAvailable
        {
            get { return _IsPriorAuthAvailable; }
            set { SetProperty(ref _IsPriorAuthAvailable, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Document commands record the tap by name and then pass a resource type key plus a
        /// localized title; the API filters on the key, and the title is used only when several
        /// files come back.
        /// </summary>
        public Command OtherTappedCommand => _OtherTappedCommand ?? (_OtherTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("OtherTappedCommand");
            await HandleResourcesFileOpen("Other", StringResources.GetNonPropertyField("OtherText"));
        }));

        public Command GenericDocumentsTappedCommand => _GenericDocumentsTappedCommand ?? (_GenericDocumentsTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("GenericDocumentsTappedCommand");
            await HandleResourcesFileOpen("GenericDocuments", StringResources.GetNonPropertyField("GenericDocumentsText"));
        }));

        public Command EHCClaimTappedCommand => _EHCClaimTappedCommand ?? (_EHCClaimTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("EHCClaimTappedCommand");
            // The type key sent to the API ("EhcClaimForm") is not the same text as the command
            // name, so the two must be kept separately in step with the API.
            await HandleResourcesFileOpen("EhcClaimForm", StringResources.GetNonPropertyField("EHCClaimText"));
        }));

        public Command DrugClaimTappedCommand => _DrugClaimTappedCommand ?? (_DrugClaimTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("DrugClaimTappedCommand");
            await HandleResourcesFileOpen("DrugClaimForm", StringResources.GetNonPropertyField("DrugClaimText"));
        }));

        public Command DentalClaimTappedCommand => _DentalClaimTappedCommand ?? (_DentalClaimTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("DentalClaimTappedCommand");
            await HandleResourcesFileOpen("DentalClaimForm", StringResources.GetNonPropertyField("DentalClaimText"));
        }));

        public Command SpecialEvaluationTappedCommand => _SpecialEvaluationTappedCommand ?? (_SpecialEvaluationTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("SpecialEvaluationTappedCommand");
            // The API key for special evaluation is the short form "SpecEval", not the command
            // name.
            await HandleResourcesFileOpen("SpecEval", StringResources.GetNonPropertyField("SpecialEvaluationText"));
        }));

        public Command PriorAuthorizationTappedCommand => _PriorAuthorizationTappedCommand ?? (_PriorAuthorizationTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("PriorAuthorizationTappedCommand");
            // Prior authorization pushes its own view instead of fetching resource files.
            await Navigation.PushAsync(new PriorAuthView());
        }));

        public Command BenefitStatementTappedCommand => _BenefitStatementTappedCommand ?? (_BenefitStatementTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("BenefitStatementTappedCommand");
            await HandleResourcesFileOpen("BenefitStatement", StringResources.GetNonPropertyField("BenefitStatementText"));
        }));

        public Command BenefitCardTappedCommand => _BenefitCardTappedCommand ?? (_BenefitCardTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("BenefitCardTappedCommand");
            await Navigation.PushAsync(new BenefitCardView());
        }));

        public Command TravelInformationTappedCommand => _TravelInformationTappedCommand ?? (_TravelInformationTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("TravelInformationTappedCommand");
            await HandleResourcesFileOpen("Travel", StringResources.GetNonPropertyField("TravelInformationText"));
        }));

        public Command FAQTappedCommand => _FAQTappedCommand ?? (_FAQTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("FAQTappedCommand");
            await Navigation.PushAsync(new FaqItemsView());
        }));

        public Command BookletTappedCommand => _BookletTappedCommand ?? (_BookletTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("BookletTappedCommand");
            await HandleResourcesFileOpen("Booklet", StringResources.GetNonPropertyField("BookletText"));
        }));

        /// <summary>
        /// Uses a synchronous lambda because opening the link is not awaited; CobLink must be an
        /// absolute URI string for the Uri constructor to accept it.
        /// </summary>
        public Command CoordinationOfBenefitsTappedCommand => _CoordinationOfBenefitsTappedCommand ?? (_CoordinationOfBenefitsTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent("CoordinationOfBenefitsTappedCommand");
            Device.OpenUri(new Uri(StringResources.CobLink));
        }));

        public Command GettingStartedTappedCommand => _GettingStartedTappedCommand ?? (_GettingStartedTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("GettingStartedTappedCommand");
            // Onboarding is pushed modally, above the current page rather than onto the navigation
            // stack.
            await Navigation.PushModalAsync(new OnboardingView(false));
        }));

        #endregion
        /// <summary>
        /// Bound collection that is handed to the pension statements page; it is null until a load
        /// returns statements.
        /// </summary>
        public BatchableObservableCollection<AnnualStatementObservable> Statements
        {
            get { return _Statements; }
            set { SetProperty(ref _Statements, value); }
        }
        public Command PensionStatementsTappedCommand => _PensionStatementsTappedCommand ?? (_PensionStatementsTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("PensionStatementsTappedCommand");
            // The load is awaited before the push so that the page receives the refreshed
            // collection; if the load adds nothing, the page gets whatever Statements held before.
            await LoadPensionSummary(true);
            await Navigation.PushAsync(new PensionStatementsView(Statements));
        }));
        /// <summary>
        /// Fetches the member's pension details and turns the annual statements into observables
        /// for binding; useCache is passed straight to GetPension, and the tile command calls this
        /// with true.
        /// </summary>
        public async Task LoadPensionSummary(bool useCache = false)
        {
            // Returns before IsBusy is touched, so a member without pension access never sees a
            // busy indicator from this call.
            if (!SingletonManager<ApplicationState>.Default.MemberSummary.IsPensionAvailable)
            {
                return;
            }

            // After the guard, IsBusy is set here and is always cleared in the finally block,
            // whether the call succeeds, raises an API error or fails otherwise.
            IsBusy = true;
            try
            {
                var details = await ApiServicesManager.Default.MemberApiService.GetPension(useCache);
                // An empty AnnualStatements list leaves Statements unchanged instead of clearing
                // it; for example, zero statements keeps the previous collection.
                if (details.AnnualStatements.Count > 0)
                {
                    // ToObservable receives StringResources so the converted items can use
                    // localized text.
                    Statements = details.AnnualStatements.ToObservable(StringResources);
                }
            }
            catch (ApiException ex)
            {
                // API errors go to HandleApiException together with a callback that would rerun
                // this load with the same useCache value.
                HandleApiException(ex, async () => await LoadPensionSummary(useCache));
            }
            catch (Exception ex)
            {
                // Any other exception shows an alert with its message appended and is then
                // reported to App Center Crashes.
                await DisplayAlert("Error",
                    "Unable to load Pension Summary, following error occured and has been logged.\r\nError:" +
                    ex.Message);
                Crashes.TrackError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        public Command PensionBookletTappedCommand => _PensionBookletTappedCommand ?? (_PensionBookletTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent("PensionBookletTappedCommand");
            // Unlike the other document tiles, the list title here is a fixed English string
            // instead of a resource lookup.
            await HandleResourcesFileOpen("PensionBooklet", "Pension Booklet");
        }));

        /// <summary>
        /// Shared path for document tiles: it fetches every file for fileType and picks the action
        /// from the count, so a new tile needs only its API key and title. buttonTitle defaults to
        /// empty.
        /// </summary>
        private async Task HandleResourcesFileOpen(string fileType, string buttonTitle = "")
        {
            // The whole fetch runs as the delegate given to MakeApiRequest, so its own try/catch
            // applies inside that wrapper.
            await MakeApiRequest(async () =>
            {
                try
                {
                    // IsBusy is set inside the try so that the finally block clears it on every
                    // outcome.
                    IsBusy = true;
                    List<MemberResourceFile> files = await ApiServicesManager.Default.ResourcesApiService.GetResourceFiles(fileType);
                    // A null result and an empty list are handled the same way, with an
                    // informational alert and no navigation.
                    if (files == null || files.Count == 0)
                    {
                        await DisplayAlert(StringResources.GetCommonField("informationTitle"),
                            StringResources.GetNonPropertyField("memberResourceNotFound"));
                    }
                    else if (files.Count == 1)
                    {
                        // With exactly one file, its Url is appended as-is to a fixed base address
                        // and opened outside the app, so Url is expected to be a path on that
                        // host.
                        Device.OpenUri(new Uri("https://api.benefits-portal.example" + files[0].Url));
                    }
                    else
                    {
                        // With two or more files, for example three booklets, the list page shows
                        // all of them under the tapped tile's title.
                        await Navigation.PushAsync(new ResourceFilesListView(files) { Title = buttonTitle });
                    }
                }
                catch (ApiException ex)
                {
                    // An ApiException hands HandleApiException a callback that would rerun the
                    // lookup for the same fileType.
                    HandleApiException(ex, async () => await HandleResourcesFileOpen(fileType));
                }
                catch (Exception ex)
                {
                    // Other failures show the exception message in an alert and are also reported
                    // to App Center Crashes.
                    await DisplayAlert("Error", "Unable to load resource file, following error occured and has been logged.\r\nError:" + ex.Message);
                    Crashes.TrackError(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
    }
}
