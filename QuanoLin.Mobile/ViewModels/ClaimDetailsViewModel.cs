/*
 * Backs a claim details screen that can be filled either from a claim list item or from an already
 * fetched claim detail. SetClaimItem and SetClaimDetail fill the same header properties and the
 * relationship text. SetClaimDetail takes its claim lines from the detail it was given, while
 * SetClaimItem starts an API fetch through LoadClaimLines. The explanation-of-benefits and
 * claim-line commands check ClaimItem first and fall back to ClaimDetail, so when both are set the
 * list item wins. Refreshing the list always refetches from the API.
 */
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using System;
using System.Linq;
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using QuanoLin.Mobile.Views.Claims;
using Microsoft.AppCenter.Crashes;

namespace QuanoLin.Mobile.ViewModels
{
    public class ClaimDetailsViewModel : ViewModel<ClaimDetailsViewResources>
    {
        /// <summary>
        /// Neither source property raises change notifications. Besides the set methods, they are
        /// read by the commands and LoadClaimLines to decide which claim to act on.
        /// </summary>
        public ClaimItemObservable ClaimItem { get; set; }

        public ClaimDetailObservable ClaimDetail { get; set; }

        public ClaimDetailsViewModel() : base()
        {
        }

        /// <summary>
        /// Unlike SetClaimItem, this compares the whole DependentId rather than a first element,
        /// and it makes no API call: ClaimLines is built directly from the detail's own claim
        /// lines. If no dependent matches, Relationship keeps its previous value.
        /// </summary>
        public void SetClaimDetail(ClaimDetailObservable claimDetail)
        {
            ClaimDetail = claimDetail;
            Name = ClaimDetail.PatientName;
            BenefitName = ClaimDetail.BenefitName;
            BenefitNameImagePath = ClaimDetail.BenefitNameImagePath;
            ProfileImage = ClaimDetail.ProfileImage;
            ProfileImageAvailable = ClaimDetail.ProfileImageAvailable;
            ClaimNumber = ClaimDetail.ClaimNumber;
            EOBFileAvailable = ClaimDetail.EOBFileAvailable;
            LoadingMessage = StringResources.GetLoadingMessage("loading");

            if (ClaimDetail.DependentId == SingletonManager<ApplicationState>.Default.MemberSummary.InsuredDependentId)
            {
                Relationship = StringResources.PrimaryRelationshipCategoryText;
            }
            else
            {
                foreach (Data.Models.Dependent dependent in SingletonManager<ApplicationState>.Default.MemberSummary.Dependents)
                {
                    if (dependent.DepId == ClaimDetail.DependentId)
                    {
                        Relationship = dependent.Relationship;
                        break;
                    }
                }
            }

            ClaimLines = ClaimDetail.ClaimDetail.ClaimLines.ToObservable(StringResources);
        }

        /// <summary>
        /// Relationship is resolved from the first element of DependentId, which must exist.
        /// LoadClaimLines is async void, so this method returns before the claim lines arrive, and
        /// ClaimLines keeps its old value until the fetch completes.
        /// </summary>
        public void SetClaimItem(ClaimItemObservable claim)
        {
            ClaimItem = claim;
            Name = ClaimItem.ClaimItem.PatientName;
            BenefitName = ClaimItem.ClaimItem.BenefitName;
            BenefitNameImagePath = ClaimItem.ClaimItem.BenefitType.NameEnglish.GetImageForBenefitName();
            ProfileImage = ClaimItem.ProfileImage;
            ProfileImageAvailable = ClaimItem.ProfileImageAvailable;
            ClaimNumber = ClaimItem.ClaimItem.ClaimCode;
            EOBFileAvailable = ClaimItem.ClaimItem.ExplanationOfBenefitsFileExists;
            LoadingMessage = StringResources.GetLoadingMessage("loading");

            if (ClaimItem.ClaimItem.DependentId[0] == SingletonManager<ApplicationState>.Default.MemberSummary.InsuredDependentId)
            {
                Relationship = StringResources.PrimaryRelationshipCategoryText;
            }
            else
            {
                foreach (Data.Models.Dependent dependent in SingletonManager<ApplicationState>.Default.MemberSummary.Dependents)
                {
                    if (dependent.DepId == ClaimItem.ClaimItem.DependentId[0])
                    {
                        Relationship = dependent.Relationship;
                        break;
                    }
                }
            }

            LoadClaimLines();
        }

        public bool EOBFileAvailable { get { return _EOBFileAvailable; } set { SetProperty(ref _EOBFileAvailable, value); } }
        private bool _EOBFileAvailable = false;

        private Command _explainationOfBenefitsTappedCommand;
        /// <summary>
        /// The command is built on first access and then cached, so every binding shares one
        /// instance.
        /// </summary>
        public Command ExplainationOfBenefitsTappedCommand
        {
            get
            {
                return _explainationOfBenefitsTappedCommand ?? (_explainationOfBenefitsTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent("ExplainationOfBenefitsTappedCommand");

                    if (ClaimItem != null)
                    {
                        // The list item's EobUrl is appended as a path to a fixed base address and
                        // handed to the device to open.
                        Device.OpenUri(new Uri($"https://api.benefits.example{ClaimItem.ClaimItem.EobUrl}"));
                    }
                    else if (ClaimDetail != null)
                    {
                        // A null ClaimLines makes this comparison false, so nothing opens. Only
                        // the first line flagged with an explanation-of-benefits file is used. If
                        // no line is flagged, or the flagged line's EobUrl is empty, the tap does
                        // nothing.
                        if (ClaimDetail.ClaimDetail.ClaimLines?.Count > 0)
                        {
                            string eobUrl = ClaimDetail.ClaimDetail.ClaimLines.FirstOrDefault(t => t.explanationOfBenefitsFileExists)?.EobUrl;

                            if (!string.IsNullOrEmpty(eobUrl))
                            {
                                Device.OpenUri(new Uri($"https://api.benefits.example{eobUrl}"));
                            }
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Fetches the claim by ClaimItem's ClaimId, or by ClaimDetail's ClaimdId when ClaimItem is
        /// null, and replaces ClaimLines with the converted result. IsBusy is set before the call
        /// and cleared in finally on every path. An ApiException goes to HandleApiException with
        /// this method as the retry action. Any other exception shows an alert with its message and
        /// is reported to App Center Crashes.
        /// </summary>
        private async void LoadClaimLines()
        {
            try
            {
                IsBusy = true;
                var claimDetail = await ApiServicesManager.Default.ClaimsApiService.GetClaimDetail(ClaimItem?.ClaimItem.ClaimId ?? ClaimDetail.ClaimdId);
                ClaimLines = claimDetail.ClaimLines.ToObservable(StringResources);
            }
            catch (ApiException ex)
            {
                HandleApiException(ex, () => LoadClaimLines());
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", "Unable to load claimlines, following error occured and has been logged.\r\nError:" + ex.Message);
                Crashes.TrackError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The collection is replaced as a whole object on each load rather than updated in place.
        /// </summary>
        public BatchableObservableCollection<ClaimLineObservable> ClaimLines { get { return _claimLines; } set { SetProperty(ref _claimLines, value); } }
        private BatchableObservableCollection<ClaimLineObservable> _claimLines;

        private Command<ClaimLineObservable> _ClaimLineTappedCommand;
        public Command<ClaimLineObservable> ClaimLineTappedCommand
        {
            get
            {
                // The tapped line is passed along with whichever source is set, and ClaimItem
                // takes precedence. With neither set, the tap only records the interaction event.
                return _ClaimLineTappedCommand ?? (_ClaimLineTappedCommand = new Command<ClaimLineObservable>(async (claimLine) =>
                {
                    TrackUserInteractionEvent("ClaimLineTappedCommand");

                    if (ClaimItem != null)
                    {
                        await Navigation.PushAsync(new ClaimLineDetailsView(claimLine, ClaimItem));
                    }
                    else if (ClaimDetail != null)
                    {
                        await Navigation.PushAsync(new ClaimLineDetailsView(claimLine, ClaimDetail));
                    }
                }));
            }
        }

        private Command _ListRefreshCommand;
        public Command ListRefreshCommand
        {
            get
            {
                // This always refetches through LoadClaimLines, even when the screen was filled
                // from a ClaimDetail, and so replaces the lines that came with that detail.
                return _ListRefreshCommand ?? (_ListRefreshCommand = new Command(() =>
                {
                    TrackUserInteractionEvent("ListRefreshCommand");

                    LoadClaimLines();
                }));
            }
        }


        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }
        private string _Name = "";

        public string ClaimNumber { get { return _ClaimNumber; } set { SetProperty(ref _ClaimNumber, value); } }
        private string _ClaimNumber = "";

        public string Relationship { get { return _Relationship; } set { SetProperty(ref _Relationship, value); } }
        private string _Relationship = "";

        public string BenefitName { get { return _BenefitName; } set { SetProperty(ref _BenefitName, value); } }
        private string _BenefitName = "";

        public string BenefitNameImagePath { get { return _BenefitNameImagePath; } set { SetProperty(ref _BenefitNameImagePath, value); } }
        private string _BenefitNameImagePath = "";

        public ImageSource ProfileImage { get { return _ProfileImage; } set { SetProperty(ref _ProfileImage, value); } }
        private ImageSource _ProfileImage;

        public bool ProfileImageAvailable { get { return _ProfileImageAvailable; } set { SetProperty(ref _ProfileImageAvailable, value); } }
        private bool _ProfileImageAvailable = false;
    }
}
