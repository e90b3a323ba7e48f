/*
 * Loads the member's benefit card from the resources API and copies its fields into bindable
 * properties for a card screen, most of them prefixed with localized labels. The constructor
 * starts LoadBenefitCard without awaiting it. It then sets the logo path, the provider support
 * text and, only when ApplicationState.IsQuanoLin is true, the website link, which
 * WebSiteLinkTappedCommand turns into a URL. Every property raises change notification through
 * SetProperty, so values filled in after the API call finishes still reach the bound view. IsBusy
 * is true while the load runs.
 */
using System;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Resources
{
    public class BenefitCardViewModel : ViewModel<BenefitCardViewResources>
    {
        #region "Variables"

        /// <summary>
        /// The constructor sets this to true as its last step, so coverage starts hidden.
        /// </summary>
        private bool _HideCoverage;
        private string _DentalCode = "";
        private string _DrugCode = "";
        private string _OragnizationLogoImagePath = "";
        private string _PolicyName = "";
        private string _GroupNo = "";
        private string _CertificateNo = "";
        private string _TravelCoveragePeriod = "";
        private string _ProviderSupportNumber = "";
        private string _MemberHelpNumber = "";
        private string _WebsiteLink = "";
        private Command _WebSiteLinkTappedCommand;
        private BatchableObservableCollection<CardBenefitCoverageObservable> _BenefitCoverages;
        private BatchableObservableCollection<CardCoveredLifeObservable> _CoveredLives;
        /// <summary>
        /// Becomes true only when the card has a non-empty travel description; nothing here sets it
        /// back to false.
        /// </summary>
        private bool _IsTravelCoveragePeriodAvailable;

        #endregion

        #region "Constructors"

        public BenefitCardViewModel()
        {
            // LoadBenefitCard is async void, so this call returns at its first await and the rest
            // of the constructor runs before the card data arrives; its failures are handled
            // inside it and never reach the caller.
            LoadBenefitCard(false);

            // cache the data since these displayed on screen forever
            OragnizationLogoImagePath = AppSettings.BenefitCard.LogoImagePath;
            // Label and number are joined with one space, so a label L and a number N give "L N".
            ProviderSupportNumber = $"{StringResources.ProviderSupportText} {AppSettings.BenefitCard.ProviderSupportNumber}";

            // Outside IsQuanoLin, WebsiteLink keeps its empty initial value.
            if (ApplicationState.IsQuanoLin)
            {
                WebsiteLink = AppSettings.BenefitCard.PolicyWebSite;
            }

            HideCoverage = true;
        }

        private async void LoadBenefitCard(bool useCache = false)
        {
            try
            {
                IsBusy = true;

                // useCache goes to the API service unchanged; the constructor asks for false, and
                // a retry repeats whatever value the failed call used.
                BenefitCard = await ApiServicesManager.Default.ResourcesApiService.GetMemberBenefitCard(useCache);

                // Properties assigned here keep their new values if a later line throws, so a
                // failed load can leave the card partly filled.
                PolicyName = BenefitCard.PolicyName;
                GroupNo = BenefitCard.PolicyNumber;
                CertificateNo = BenefitCard.CertificateNumber;
                BenefitCoverages = BenefitCard.CardBenefitCoverage.ToObservable();

                // A null or empty description leaves both the period text and its flag as they
                // were.
                if (!string.IsNullOrEmpty(BenefitCard.TravelDescription))
                {
                    TravelCoveragePeriod = BenefitCard.TravelDescription;
                    IsTravelCoveragePeriodAvailable = true;
                }

                // Both codes join a localized label and a carrier field with a single space.
                DrugCode = $"{StringResources.DrugText} {BenefitCard.Carrier.BIN}";
                DentalCode = $"{StringResources.DentalText} {BenefitCard.Carrier.CarrierNR}";
                CoveredLives = BenefitCard.CardCoveredLives.ToObservable();
                MemberHelpNumber = $"{StringResources.MemberHelpText} {BenefitCard.HelpLineNumber}";
            }
            catch (ApiException e)
            {
                // HandleApiException gets a retry callback that reloads with the same useCache;
                // because LoadBenefitCard is async void, the retry is not awaited.
                HandleApiException(e, () =>
                {
                    LoadBenefitCard(useCache);
                });
            }
            catch (Exception ex)
            {
                // Any other failure shows an alert with the exception message and reports the
                // exception to App Center Crashes.
                await DisplayAlert("Error", "Unable to load benefits, following error occured and has been logged.\r\nError:" + ex.Message);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
            finally
            {
                // Runs on success and on both failure paths, so the busy state is cleared either
                // way.
                IsBusy = false;
            }
        }
        #endregion

        #region Events
        public bool HideCoverage
        {
            get { return _HideCoverage; }
            set { SetProperty(ref _HideCoverage, value); }
        }

        /// <summary>
        /// Created on first read and cached in the field, so every binding gets the same Command;
        /// the other commands follow the same pattern.
        /// </summary>
        public Command WebSiteLinkTappedCommand => _WebSiteLinkTappedCommand ?? (_WebSiteLinkTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent(nameof(WebSiteLinkTappedCommand));
            // The scheme is http when IsQuanoLin is true and https otherwise, and WebsiteLink is
            // appended after "://", so it must hold the address without a scheme.
            Device.OpenUri(new Uri($"http{(ApplicationState.IsQuanoLin ? "" : "s")}://{WebsiteLink}"));
        }));

        public string DentalCode
        {
            get { return _DentalCode; }
            set { SetProperty(ref _DentalCode, value); }
        }

        public string DrugCode
        {
            get { return _DrugCode; }
            set { SetProperty(ref _DrugCode, value); }
        }

        /// <summary>
        /// Holds the raw API model from the last successful call; as a plain auto-property it
        /// raises no change notification.
        /// </summary>
        public MemberBenefitCard BenefitCard { get; set; }

        public BatchableObservableCollection<CardBenefitCoverageObservable> BenefitCoverages
        {
            get { return _BenefitCoverages; }
            set { SetProperty(ref _BenefitCoverages, value); }
        }

        public BatchableObservableCollection<CardCoveredLifeObservable> CoveredLives
        {
            get { return _CoveredLives; }
            set { SetProperty(ref _CoveredLives, value); }
        }

        public string OragnizationLogoImagePath
        {
            get { return _OragnizationLogoImagePath; }
            set { SetProperty(ref _OragnizationLogoImagePath, value); }
        }

        public string PolicyName
        {
            get { return _PolicyName; }
            set { SetProperty(ref _PolicyName, value); }
        }

        public string GroupNo
        {
            get { return _GroupNo; }
            set { SetProperty(ref _GroupNo, value); }
        }

        public string CertificateNo
        {
            get { return _CertificateNo; }
            set { SetProperty(ref _CertificateNo, value); }
        }

        public bool IsTravelCoveragePeriodAvailable
        {
            get { return _IsTravelCoveragePeriodAvailable; }
            set { SetProperty(ref _IsTravelCoveragePeriodAvailable, value); }
        }

        public string TravelCoveragePeriod
        {
            get { return _TravelCoveragePeriod; }
            set { SetProperty(ref _TravelCoveragePeriod, value); }
        }

        public string ProviderSupportNumber
        {
            get { return _ProviderSupportNumber; }
            set { SetProperty(ref _ProviderSupportNumber, value); }
        }

        public string MemberHelpNumber
        {
            get { return _MemberHelpNumber; }
            set { SetProperty(ref _MemberHelpNumber, value); }
        }

        public string WebsiteLink
        {
            get { return _WebsiteLink; }
            set { SetProperty(ref _WebsiteLink, value); }
        }
        #endregion
    }
}
