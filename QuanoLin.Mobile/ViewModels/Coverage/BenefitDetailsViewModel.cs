/*
 * Shows one benefit's header fields and then fetches its detail record, exposing flags that decide
 * which drill-down buttons appear. LoadBenefitSummary must run first: it stores the summary whose
 * BenefitId and DepId LoadBenefitDetails sends to the member API. The result, converted together
 * with that summary, is kept in BenefitDetailsObs. The four button commands each hand that same
 * instance to the page they push. Errors from the load are reported here and not thrown to the
 * caller, and IsBusy is cleared whether the load succeeds or fails.
 */
using Newtonsoft.Json;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Coverage;
using SymeFen.Mobile.Core.Manager;
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class BenefitDetailsViewModel : ViewModel<BenefitDetailsViewResources>
    {
        /// <summary>
        /// Stays null until LoadBenefitDetails succeeds. Every drill-down command passes this one
        /// instance to the page it opens, so those pages share the same detail data.
        /// </summary>
        public BenefitDetailsObservable BenefitDetailsObs { get; private set; }
        /// <summary>
        /// Set only by LoadBenefitSummary. LoadBenefitDetails dereferences it, so calling
        /// LoadBenefitDetails before LoadBenefitSummary fails on a null summary, and that error is
        /// caught by the general exception handler.
        /// </summary>
        public MemberBenefitSummaryObservable BenefitSummaryObs { get; private set; }

        private bool _HideEffectiveDate;
        private bool _HideExpiryDate;
        private bool _HideCoverage;
        /// <summary>
        /// Backing field for the combined flag. It is written only at the end of
        /// LoadBenefitDetails, after the four individual flags.
        /// </summary>
        private bool _IsAnyButtonAvailable;
        private bool _IsCoInsuranceAvailable;
        private bool _IsDollarMaxAvailable;
        private bool _IsUnitMaxAvailable;
        private bool _IsCoverageHistoryAvailable;

        public bool HideEffectiveDate
        {
            get => _HideEffectiveDate;
            set => SetProperty(ref _HideEffectiveDate, value);
        }
        public bool HideExpiryDate
        {
            get => _HideExpiryDate;
            set => SetProperty(ref _HideExpiryDate, value);
        }
        public bool HideCoverage
        {
            get => _HideCoverage;
            set => SetProperty(ref _HideCoverage, value);
        }

        private Color _BenefitTypeColor = Color.Black;
        public Color BenefitTypeColor
        {
            get => _BenefitTypeColor;
            set => SetProperty(ref _BenefitTypeColor, value);
        }

        private String _BenefitTypeImagePath = "";
        public String BenefitTypeImagePath
        {
            get => _BenefitTypeImagePath;
            set => SetProperty(ref _BenefitTypeImagePath, value);
        }
        private String _BenefitType = "";
        public String BenefitType
        {
            get => _BenefitType;
            set => SetProperty(ref _BenefitType, value);
        }


        private String _Coverage = "";
        public String Coverage
        {
            get => _Coverage;
            set => SetProperty(ref _Coverage, value);
        }

        private String _Status = "";
        public String Status
        {
            get => _Status;
            set => SetProperty(ref _Status, value);
        }

        private String _EffectiveDate = "";
        public String EffectiveDate
        {
            get => _EffectiveDate;
            set => SetProperty(ref _EffectiveDate, value);
        }

        private String _ExpiryDate = "";
        public String ExpiryDate
        {
            get => _ExpiryDate;
            set => SetProperty(ref _ExpiryDate, value);
        }

        /// <summary>
        /// Starts with coverage and effective date hidden and expiry date shown. Nothing in this
        /// class changes these three flags afterwards.
        /// </summary>
        public BenefitDetailsViewModel()
        {
            HideCoverage = true;
            HideExpiryDate = false;
            HideEffectiveDate = true;

            Title = StringResources.Title;
        }

        /// <summary>
        /// Holds the OR of the four availability flags, taken once in LoadBenefitDetails. Setting
        /// one of the four flags later does not recompute it.
        /// </summary>
        public bool IsAnyButtonAvailable
        {
            get => _IsAnyButtonAvailable;
            set
            {
                SetProperty(ref _IsAnyButtonAvailable, value);
            }
        }

        public bool IsCoInsuranceAvailable
        {
            get => _IsCoInsuranceAvailable;
            set
            {
                SetProperty(ref _IsCoInsuranceAvailable, value);
            }
        }
        public bool IsDollarMaxAvailable
        {
            get => _IsDollarMaxAvailable;
            set
            {
                SetProperty(ref _IsDollarMaxAvailable, value);
            }
        }
        public bool IsUnitMaxAvailable
        {
            get => _IsUnitMaxAvailable;
            set
            {
                SetProperty(ref _IsUnitMaxAvailable, value);
            }
        }
        public bool IsCoverageHistoryAvailable
        {
            get => _IsCoverageHistoryAvailable;
            set
            {
                SetProperty(ref _IsCoverageHistoryAvailable, value);
            }
        }

        /// <summary>
        /// The command is built on the first read and cached in the field, so every binding gets
        /// the same Command instance.
        /// </summary>
        private Command _CoInsuranceButtonTapped;
        public Command CoInsuranceButtonTapped
        {
            get
            {
                return _CoInsuranceButtonTapped ?? (_CoInsuranceButtonTapped = new Command(async (obj) =>
                {
                    TrackUserInteractionEvent("CoInsuranceButtonTapped");
                    await Navigation.PushAsync(new CoInsuranceView(BenefitDetailsObs));
                }));
            }
        }

        private Command _CoverageHistoryButtonTapped;
        public Command CoverageHistoryButtonTapped
        {
            get
            {
                return _CoverageHistoryButtonTapped ?? (_CoverageHistoryButtonTapped = new Command(async (obj) =>
                {
                    TrackUserInteractionEvent("CoverageHistoryButtonTapped");
                    await Navigation.PushAsync(new CoverageHistoryView(BenefitDetailsObs));
                }));
            }
        }

        private Command _DollarMaxButtonTapped;
        /// <summary>
        /// Bindings must use this property name, which differs from the backing field's name; the
        /// tracked event string matches the property name.
        /// </summary>
        public Command DollarMaxButtonButtonTapped
        {
            get
            {
                return _DollarMaxButtonTapped ?? (_DollarMaxButtonTapped = new Command(async (obj) =>
                {
                    TrackUserInteractionEvent("DollarMaxButtonButtonTapped");
                    await Navigation.PushAsync(new DollarMaxView(BenefitDetailsObs));
                }));
            }
        }

        private Command _UnitMaxButtonTapped;

        public Command UnitMaxButtonButtonTapped
        {
            get
            {
                return _UnitMaxButtonTapped ?? (_UnitMaxButtonTapped = new Command(async (obj) =>
                {
                    TrackUserInteractionEvent("UnitMaxButtonButtonTapped");
                    await Navigation.PushAsync(new UnitMaxView(BenefitDetailsObs));
                }));
            }
        }

        /// <summary>
        /// Copies the summary's display fields into bindable properties without any network call.
        /// The summary must not be null, because its members are read directly.
        /// </summary>
        public void LoadBenefitSummary(MemberBenefitSummaryObservable summary)
        {
            BenefitSummaryObs = summary;

            BenefitTypeColor = summary.BenefitTypeColor;
            BenefitTypeImagePath = summary.BenefitTypeImagePath;
            BenefitType = BenefitSummaryObs.BenefitType;
            Coverage = BenefitSummaryObs.Coverage;
            Status = BenefitSummaryObs.Status;
            EffectiveDate = BenefitSummaryObs.EffectiveDate;
            ExpiryDate = BenefitSummaryObs.ExpiryDate;
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it or see its exceptions. Every
        /// failure is handled in the catch blocks below.
        /// </summary>
        public async void LoadBenefitDetails()
        {
            try
            {

                IsBusy = true;

                // The summary is passed into ToObservable, which is why
                // BenefitDetailsObs.BenefitSummary can be read on the next line.
                BenefitDetailsObs = (await ApiServicesManager.Default.MemberApiService.GetBenefitDetails(BenefitSummaryObs.BenefitId, BenefitSummaryObs.DepId)).ToObservable(BenefitSummaryObs);

                IsCoverageHistoryAvailable = BenefitDetailsObs.BenefitSummary.IsHistoryAvailable;
                // A null list makes `?.Count` null, and `null > 0` is false. So a missing list and
                // an empty list both hide the button. For example, a null CoInsuranceList gives
                // false, and a list of 2 entries gives true.
                IsCoInsuranceAvailable = BenefitDetailsObs.BenefitDetails.CoInsuranceList?.Count > 0;
                IsDollarMaxAvailable = BenefitDetailsObs.BenefitDetails.DollarMaximumList?.Count > 0;
                IsUnitMaxAvailable = BenefitDetailsObs.BenefitDetails.UnitMaximumList?.Count > 0;

                // If history is unavailable and all three lists are empty or null, this is false,
                // so the whole button area can be hidden.
                IsAnyButtonAvailable = IsCoverageHistoryAvailable || IsCoInsuranceAvailable || IsDollarMaxAvailable || IsUnitMaxAvailable;
            }
            catch (SymeFen.Mobile.Core.ApiException ape)
            {
                // API errors go to the base handler together with this method as the action to run
                // again.
                HandleApiException(ape, LoadBenefitDetails);
            }
            catch (Exception ex)
            {
                // Any other error is shown to the user with its message and then reported to App
                // Center Crashes.
                await DisplayAlert("Error", "Unable to load benefit details, following error occured and has been logged.\r\nError:" + ex.Message);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
            finally
            {
                // Runs on success and on both catch paths, so the busy indicator never stays on.
                IsBusy = false;
            }
        }
    }
}
