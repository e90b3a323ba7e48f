/*
 * Shows the member's pension summary and leads to the beneficiaries, statements, legal terms and
 * calculator pages. The constructor subscribes to a selection message that triggers a cached
 * reload, and UnsubscribeFromMessages removes that subscription. LoadPensionSummary fetches the
 * pension record and fills the display fields, the calculator address, and the beneficiary and
 * statement collections. The navigation commands pass those collections to the pages they push, so
 * those pages show what the last load produced.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Coverage;
using QuanoLin.Mobile.Views.Coverage.Pension;
using Microsoft.AppCenter.Crashes;
using QuanoLin.Data.Models.Pension;
using SymeFen.Mobile.Core.Manager;
using System;
using System.Net.Http;
using Xamarin.Forms;
using SymeFen.Identity;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
	public class PensionViewModel : ViewModel<PensionViewResources>
	{
		public PensionViewModel()
		{
            // The reload runs only when the member summary reports pension available, and it
            // passes true so a cached result may be used.
            MessagingManager.Subscribe(this, "pensionSummarySelected", (obj) =>
            {
                if (SingletonManager<ApplicationState>.Default.MemberSummary.IsPensionAvailable)
                    LoadPensionSummary(true);
            });
		}

        public override void UnsubscribeFromMessages()
        {
            MessagingManager.Unsubscribe(this, "pensionSummarySelected");
        }

		#region Commands
		Command _LegalTappedCommand;
		public Command LegalTappedCommand
		{
			get
			{
				return _LegalTappedCommand ??
					   (_LegalTappedCommand = new Command(
						   async () =>
						   {
							   TrackUserInteractionEvent("LegalTappedCommand");
							   // The legal page gets a callback that pops it from the navigation
							   // stack, which lets the page close itself.
							   await Navigation.PushAsync(new PensionLegalTermsView(async () => await Navigation.PopAsync()));
						   }));
			}
		}

		Command _ViewBeneficiariesTappedCommand;
		public Command ViewBeneficiariesTappedCommand
		{
			get
			{
				return _ViewBeneficiariesTappedCommand ??
					   (_ViewBeneficiariesTappedCommand = new Command(
						   async () =>
						   {
							   TrackUserInteractionEvent("ViewBeneficiariesTappedCommand");
							   // This passes the collection filled by the last load; before any
							   // load it is null.
							   await Navigation.PushAsync(new BeneficiariesView(Beneficiaries));
						   }));
			}
		}

		Command _ViewStatementsTappedCommand;
		public Command ViewStatementsTappedCommand
		{
			get
			{
				return _ViewStatementsTappedCommand ??
					   (_ViewStatementsTappedCommand = new Command(
						   async () =>
						   {
							   TrackUserInteractionEvent("ViewStatementsTappedCommand");
							   await Navigation.PushAsync(new PensionStatementsView(Statements));
						   }));
			}
		}

        /// <summary>
        /// Set by LoadPensionSummary from the server's response; a null or empty value means the
        /// fallback address is used.
        /// </summary>
        string _calculatorUrl;
		Command _PensionCalculatorTappedCommand;
		public Command PensionCalculatorTappedCommand
		{
			get
			{
				return _PensionCalculatorTappedCommand ??
					   (_PensionCalculatorTappedCommand = new Command(
						   () =>
						   {
							   TrackUserInteractionEvent("ViewStatementsTappedCommand");
                               // With no calculator address from the server, a fixed address is
                               // built by appending the session token from the stored token
                               // response; otherwise the server's address is opened as given.
                               if (String.IsNullOrEmpty(_calculatorUrl))
                               {
                                   Device.OpenUri(new Uri("https://calculator.pensionplan.example/PensionCalculator/Start/Welcome/" + SingletonManager<AppPreferences>.Default.TokenResponse.GetNgrxSessionToken()));
                               }
                               else {
                                   Device.OpenUri(new Uri(_calculatorUrl));
                               }
						   }));
			}
		}

		#endregion

		#region Properties
        BatchableObservableCollection<BeneficiaryObservable> _Beneficiaries;
		public BatchableObservableCollection<BeneficiaryObservable> Beneficiaries
		{
            get => _Beneficiaries;
            set => SetProperty(ref _Beneficiaries, value);
		}

        BatchableObservableCollection<AnnualStatementObservable> _Statements;
		public BatchableObservableCollection<AnnualStatementObservable> Statements
		{
            get => _Statements;
            set => SetProperty(ref _Statements, value);
		}

		string _TotalPensionContribution = "";
		public string TotalPensionContribution
		{
			get { return _TotalPensionContribution; }
			set { SetProperty(ref _TotalPensionContribution, value); }
		}

		string _TotalHoursEarned = "";
		public string TotalHoursEarned
		{
			get { return _TotalHoursEarned; }
			set { SetProperty(ref _TotalHoursEarned, value); }
		}

		string _BirthDate = "";
		public string BirthDate
		{
			get { return _BirthDate; }
			set { SetProperty(ref _BirthDate, value); }
		}

		bool _IsSpouseInformationAvailable;
		public bool IsSpouseInformationAvailable
		{
			get { return _IsSpouseInformationAvailable; }
			set { SetProperty(ref _IsSpouseInformationAvailable, value); }
		}

		string _SpouseInformation = "";
		public string SpouseInformation
		{
			get { return _SpouseInformation; }
			set { SetProperty(ref _SpouseInformation, value); }
		}

		bool _IsJoinUnionDateAvailable;
		public bool IsJoinUnionDateAvailable
		{
			get { return _IsJoinUnionDateAvailable; }
			set { SetProperty(ref _IsJoinUnionDateAvailable, value); }
		}

		string _JoinUnionDate = "";
		public string JoinUnionDate
		{
			get { return _JoinUnionDate; }
			set { SetProperty(ref _JoinUnionDate, value); }
		}

		#endregion


		/// <summary>
		/// Declared async void so the message handler can start it without awaiting; all failures
		/// are handled inside.
		/// </summary>
		public async void LoadPensionSummary(bool useCache = false)
		{
            if (!SingletonManager<ApplicationState>.Default.MemberSummary.IsPensionAvailable)
                return;

			try
			{
                IsBusy = true;

                var pension = await ApiServicesManager.Default.MemberApiService.GetPension(useCache);
                BirthDate = pension.Member.Birthdate.ToString(AppSettings.DefaultDateFormat);

                // Stored for PensionCalculatorTappedCommand, which reads it on each tap.
                _calculatorUrl = pension.CalculatorUrl;

                //not all member will have spouse.
                IsSpouseInformationAvailable = pension.Member.Spouse != null;
                // The spouse name is only set when a spouse is present; otherwise the previous
                // value stays and only the flag turns false.
                if (IsSpouseInformationAvailable)
                    SpouseInformation = pension.Member.Spouse.FirstName + " " + pension.Member.Spouse.LastName;

                //Not all members will have, so making sure rest of the UI isn't impacted by it
                IsJoinUnionDateAvailable = pension.Member.UnionMembership != null;
                if (IsJoinUnionDateAvailable)
                    JoinUnionDate = pension.Member.UnionMembership.StartDate.ToString(AppSettings.DefaultDateFormat);

                // Fills the placeholder in the resource text with today's date and writes the
                // result back into the same property, so the formatted text replaces the template.
                StringResources.TotalPensionContributionText = string.Format(StringResources.TotalPensionContributionText, DateTime.Today.ToString(AppSettings.DefaultDateFormat));
                // Both totals come from TotalContribution: the amount as currency text and the
                // hours as a formatted number.
                TotalPensionContribution = pension.TotalContribution.Amount.ToCurrency();

				StringResources.TotalHoursEnaredText = string.Format(StringResources.TotalHoursEnaredText, DateTime.Today.ToString(AppSettings.DefaultDateFormat));
				TotalHoursEarned = pension.TotalContribution.Hours.ToFormattedNumber();

                // Both lists replace the previous collections, so pages pushed after this load
                // receive the new data.
                Beneficiaries = pension.Beneficiaries.ToObservable(StringResources);
                Statements = pension.AnnualStatements.ToObservable(StringResources);
			}
            catch (ApiException apiException)
            {
                // API errors go to the shared handler, with a callback that repeats this load
                // using the same cache flag.
                HandleApiException(apiException, () => LoadPensionSummary(useCache));
            }
            catch (Exception ex)
            {
                // Other failures are shown to the user and reported to App Center crash tracking.
                await DisplayAlert("Error", $"Unable to load Pension Summary, following error occured and has been logged.\r\nError:{ex.Message}");
                Crashes.TrackError(ex);
			}
			finally
			{
				// Busy is cleared in finally so it ends on every path.
				IsBusy = false;
			}
		}
	}
}
