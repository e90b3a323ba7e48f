/*
 * Prepares the member's personal, coverage and banking details for display from the member summary
 * already held in the application state, with no network call. The constructor sets fixed
 * visibility flags and then calls Setup. Setup copies and formats every field and calls
 * SetupBanking to mask the bank numbers. Finally LoadProfileImage looks up a stored picture. The
 * dependents command opens the dependents page.
 */
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Coverage;
using SymeFen.Mobile.Core.Manager;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
	public class MemberSummaryViewModel : ViewModel<MemberSummaryViewResources>
	{
        public MemberSummaryViewModel()
		{
            HidePhone = true;
            HideExpiryDate = false;
            HideEffectiveDate = true;

            Setup();

            LoadProfileImage();
		}

        /// <summary>
        /// The image is looked up by the member's insured dependent id as a string, the same kind
        /// of key the dependents page uses for its pictures.
        /// </summary>
        public void LoadProfileImage()
        {
            var bytes = ApplicationState.GetProfileImageBytes(ApplicationState.MemberSummary.InsuredDependentId.ToString());
            // When nothing is stored the flag is left unchanged, so it stays false from
            // construction.
            if (bytes != null)
            {
                // The factory builds a fresh MemoryStream over the same bytes each time it is
                // called, so the image can be read more than once.
                ProfileImage = ImageSource.FromStream(() => new MemoryStream(bytes));
                ProfileImageAvailable = true; //To show profile picture if it exist
            }
        }

        #region Properties
		bool _HideEffectiveDate;
		public bool HideEffectiveDate
		{
			get { return _HideEffectiveDate; }
			set { SetProperty(ref _HideEffectiveDate, value); }
		}

		bool _HideExpiryDate;
		public bool HideExpiryDate
		{
			get { return _HideExpiryDate; }
			set { SetProperty(ref _HideExpiryDate, value); }
		}

		bool _HidePhone;
		public bool HidePhone
		{
			get { return _HidePhone; }
			set { SetProperty(ref _HidePhone, value); }
		}

		bool _DependentsAvailable;
		public bool DependentsAvailable
		{
			get { return _DependentsAvailable; }
			set { SetProperty(ref _DependentsAvailable, value); }
		}

		string _Name = "";
		public string Name
		{
			get { return _Name; }
			set { SetProperty(ref _Name, value); }
		}

		string _PolicyNumber = "";
		public string PolicyNumber
		{
			get { return _PolicyNumber; }
			set { SetProperty(ref _PolicyNumber, value); }
		}

		string _CertificateNumber = "";
		public string CertificateNumber
		{
			get { return _CertificateNumber; }
			set { SetProperty(ref _CertificateNumber, value); }
		}

		string _Status = "";
		public string Status
		{
			get { return _Status; }
			set { SetProperty(ref _Status, value); }
		}

		string _BirthDate = "";
		public string BirthDate
		{
			get { return _BirthDate; }
			set { SetProperty(ref _BirthDate, value); }
		}

		string _HireDate = "";
		public string HireDate
		{
			get { return _HireDate; }
			set { SetProperty(ref _HireDate, value); }
		}

		string _CoverageExpiryDate = "";
		public string CoverageExpiryDate
		{
			get { return _CoverageExpiryDate; }
			set { SetProperty(ref _CoverageExpiryDate, value); }
		}

		string _CoverageEffectiveDate = "";
		public string CoverageEffectiveDate
		{
			get { return _CoverageEffectiveDate; }
			set { SetProperty(ref _CoverageEffectiveDate, value); }
		}

		string _AccountNumber = "";
		public string AccountNumber
		{
			get { return _AccountNumber; }
			set { SetProperty(ref _AccountNumber, value); }
		}

		string _InstitutionNumber = "";
		public string InstitutionNumber
		{
			get { return _InstitutionNumber; }
			set { SetProperty(ref _InstitutionNumber, value); }
		}

		string _TransitNumber = "";
		public string TransitNumber
		{
			get { return _TransitNumber; }
			set { SetProperty(ref _TransitNumber, value); }
		}

		string _UserAddress = "";
		public string UserAddress
		{
			get { return _UserAddress; }
			set { SetProperty(ref _UserAddress, value); }
		}

		string _UserPhone = "";
		public string UserPhone
		{
			get { return _UserPhone; }
			set { SetProperty(ref _UserPhone, value); }
		}

		string _Useremail = "";
		public string Useremail
		{
			get { return _Useremail; }
			set { SetProperty(ref _Useremail, value); }
		}

		bool _ProfileImageAvailable;
		public bool ProfileImageAvailable
		{
			get { return _ProfileImageAvailable; }
			set { SetProperty(ref _ProfileImageAvailable, value); }
		}

		ImageSource _ProfileImage;
		public ImageSource ProfileImage
		{
			get { return _ProfileImage; }
			set { SetProperty(ref _ProfileImage, value); }
		}
		#endregion

		#region Commands
		Command _viewDependentsTappedCommand;
		public Command ViewDependentsTappedCommand
		{
			get
			{
				return _viewDependentsTappedCommand ??
					   (_viewDependentsTappedCommand = new Command(
						   async () =>
						   {
							   TrackUserInteractionEvent("ViewDependentsTappedCommand");
							   // A new dependents page is pushed on each tap, and nothing is
							   // passed to it.
							   await Navigation.PushAsync(new DependentsView());
						   }));
		
			}
		}
		#endregion

        /// <summary>
        /// Each number keeps only its last few characters behind a fixed mask. An account number
        /// 12345678 keeps 678 and shows *****678. Math.Max keeps the start index at zero for short
        /// values, so 12 shows as *****12.
        /// </summary>
        protected internal void SetupBanking()
        {
			string bankinAccNum = ApplicationState.MemberSummary.BankingInformation.AccountNumber;
            AccountNumber = "*****" + bankinAccNum.Substring(Math.Max(0, bankinAccNum.Length - 3));

			string bankTransitNum = ApplicationState.MemberSummary.BankingInformation.BankTransitNumber;
            // Transit and institution numbers keep their last two characters; for example, a
            // transit number 45678 becomes ***78.
            TransitNumber = "***" + bankTransitNum.Substring(Math.Max(0, bankTransitNum.Length - 2));

			string bankNumber = ApplicationState.MemberSummary.BankingInformation.BankNumber;
            InstitutionNumber = "**" + bankNumber.Substring(Math.Max(0, bankNumber.Length - 2));
        }

        protected internal void Setup()
        {
            var addr = ApplicationState.MemberSummary.Address;
            // Empty address lines leave runs of spaces between the parts, and the regex collapses
            // each run of whitespace to a single space. For example, "1 Main St", two empty lines
            // and "City" give "1 Main St City". A single leading or trailing space can still
            // remain.
            UserAddress = Regex.Replace(addr.AddressLine1 + " " +
                                        addr.AddressLine2 + " " +
                                        addr.AddressLine3 + " " +
                                        addr.City + " "    +
                                        addr.Province + " " +
                                        addr.PostalCode, @"\s+", " ");
            UserPhone = ApplicationState.MemberSummary.Phones;
            Useremail = ApplicationState.MemberSummary.Email;
            // All four dates use AppSettings.DefaultDateFormat, so changing that setting changes
            // every date shown here.
            CoverageEffectiveDate = ApplicationState.MemberSummary.CoverageEffectiveDate.ToString(AppSettings.DefaultDateFormat);
            CoverageExpiryDate = ApplicationState.MemberSummary.CoverageExpiryDate.ToString(AppSettings.DefaultDateFormat);
            BirthDate = ApplicationState.MemberSummary.BirthDate.ToString(AppSettings.DefaultDateFormat);
			HireDate = ApplicationState.MemberSummary.HiredDate.ToString(AppSettings.DefaultDateFormat);
            PolicyNumber = ApplicationState.MemberSummary.PolicyNumber;
            Name = $"{ApplicationState.MemberSummary.FirstName} {ApplicationState.MemberSummary.MiddleName} {ApplicationState.MemberSummary.LastName}";
            CertificateNumber = ApplicationState.MemberSummary.CertificateNumber;
            Status = ApplicationState.MemberSummary.Status;

            // Banking is set up inside Setup, so whenever Setup runs the masked numbers are
            // refreshed along with the other fields.
            SetupBanking();

            // The null-conditional makes a missing dependents list compare as false, the same as
            // an empty one.
            DependentsAvailable = ApplicationState.MemberSummary.Dependents?.Count > 0;
        }
    }
}
