/*
 * Backs a form for entering or editing a clinic's name, phone, address, city, province and postal
 * code. Properties notify bindings through SetProperty, SetClinicToEdit can preload an existing
 * clinic, and the Add command checks every field before building a Clinic from the backing fields
 * and passing it to AddCallback. Each field check stores its result in a matching Validation
 * property. Subclasses add their own rule through ValidateInternal, which runs after the field
 * checks.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc
{
	public class AddClinicViewModel : AddViewModel<AddClinicViewResources>
	{
		/// <summary>
		/// Adds no rule of its own, so only the shared field checks decide whether the clinic can
		/// be added.
		/// </summary>
		protected override bool ValidateInternal() => true;
	}

	public abstract class AddViewModel<T> : ViewModel<T> where T : AddClinicViewResources
	{
		BatchableObservableCollection<string> _Provinces;
		public BatchableObservableCollection<string> Provinces
		{
			get { return _Provinces; }
			set { SetProperty(ref _Provinces, value); }
		}

		Command _CancelTappedCommand;
		Command _AddTappedCommand;

		Validation _ClinicNameValidation;
		Validation _PhoneValidation;
		Validation _AddressValidation;
		Validation _CityValidation;
		Validation _ProvinceValidation;
		Validation _PostalValidation;

		protected abstract bool ValidateInternal();
		/// <summary>
		/// Matches the whole string (\A and \z): letter, digit, letter, an optional single space,
		/// then digit, letter, digit. Only capitals match, and the first letter excludes D, F, I,
		/// O, Q, U, W and Z, so "K1A 0B1" and "K1A0B1" pass but "k1a 0b1" fails.
		/// </summary>
		Regex _postalRegex = new Regex(@"\A[ABCEGHJKLMNPRSTVXY]\d[A-Z] ?\d[A-Z]\d\z");
		/// <summary>
		/// Ten digits grouped 3-3-4, with optional parentheses around the first group and an
		/// optional space, comma or hyphen between groups; "(613) 555-0100" passes and
		/// "613.555.0100" fails.
		/// </summary>
		Regex _phoneRegex = new Regex(@"^[(]?[0-9]{3}[)]?[ ,-]?[0-9]{3}[ ,-]?[0-9]{4}$");

		string _ClinicName = "";
		string _Phone = "";
		string _Address = "";
		string _City = "";
		string _Province = "";
		string _Postal = "";
		string _Country = "";

		public AddViewModel()
		{
			// Title is used as a format string and gets the benefit category name of the service
			// type selected in the claim state.
			Title = string.Format(Title, ApplicationState.SubmitNewClaimState.SelectedServiceType.BenefitCategory.Name);
			Country = "Canada";
			Provinces = new BatchableObservableCollection<string>(Enum.GetNames(typeof(Province)));
		}

		public virtual void SetClinicToEdit(Clinic clinic)
		{
			// A null clinic leaves the fields unchanged and runs no checks.
			if (clinic != null)
			{
				ClinicName = clinic.ClinicName;
				Phone = clinic.Phone;
				Address = clinic.Address;
				City = clinic.City;
				Province = clinic.Province;
				Postal = clinic.PostalCode;
				// Runs the checks at once, so errors on the loaded clinic show before the user
				// edits anything.
				Validate();
			}
		}

		public Action CancelCallback { get; set; }

		public Action<Clinic> AddCallback { get; set; }

		/// <summary>
		/// Created on first access and then cached, so bindings always get the same Command
		/// instance.
		/// </summary>
		public Command CancelTappedCommand => _CancelTappedCommand ?? (_CancelTappedCommand = new Command(() =>
		{
			TrackUserInteractionEvent(nameof(CancelTappedCommand));
			CancelCallback?.Invoke();
		}));

		public Command AddTappedCommand => _AddTappedCommand ?? (_AddTappedCommand = new Command(() =>
		{
			TrackUserInteractionEvent(nameof(AddTappedCommand));
			// Create runs only when every check passes; otherwise nothing is passed to
			// AddCallback.
			if (Validate())
				AddCallback?.Invoke(Create());
		}));

		protected virtual Clinic Create()
		{
			return new Clinic
			{
				Address = _Address,
				City = _City,
				ClinicName = _ClinicName,
				Phone = _Phone,
				PostalCode = _Postal,
				Province = _Province
			};
		}

		protected virtual bool Validate()
		{
			bool isValid = true;
			// Uses &= rather than && so every field is checked, and every Validation property is
			// refreshed, even after an earlier failure. Each predicate returns true when its field
			// is in error.
			isValid &= PerformFieldValidation(() => string.IsNullOrEmpty(ClinicName), nameof(ClinicName), v => ClinicNameValidation = v);
			isValid &= PerformFieldValidation(() => string.IsNullOrEmpty(Phone) || !_phoneRegex.IsMatch(Phone), nameof(Phone), v => PhoneValidation = v);
			isValid &= PerformFieldValidation(() => string.IsNullOrEmpty(Address), nameof(Address), v => AddressValidation = v);
			isValid &= PerformFieldValidation(() => string.IsNullOrEmpty(City), nameof(City), v => CityValidation = v);
			isValid &= PerformFieldValidation(() => string.IsNullOrEmpty(Postal) || !_postalRegex.IsMatch(Postal), nameof(Postal), v => PostalValidation = v);
			isValid &= PerformFieldValidation(() => string.IsNullOrEmpty(Province), nameof(Province), v => ProvinceValidation = v);
			// The non-short-circuit & means ValidateInternal runs even when a field check has
			// failed.
			return isValid & ValidateInternal();
		}

		public Validation ClinicNameValidation
		{
			get { return _ClinicNameValidation; }
			set { SetProperty(ref _ClinicNameValidation, value); }
		}

		public Validation PhoneValidation
		{
			get { return _PhoneValidation; }
			set { SetProperty(ref _PhoneValidation, value); }
		}

		public Validation AddressValidation
		{
			get { return _AddressValidation; }
			set { SetProperty(ref _AddressValidation, value); }
		}

		public Validation CityValidation
		{
			get { return _CityValidation; }
			set { SetProperty(ref _CityValidation, value); }
		}

		public Validation ProvinceValidation
		{
			get { return _ProvinceValidation; }
			set { SetProperty(ref _ProvinceValidation, value); }
		}

		public Validation PostalValidation
		{
			get { return _PostalValidation; }
			set { SetProperty(ref _PostalValidation, value); }
		}

		public string ClinicName
		{
			get { return _ClinicName; }
			set { SetProperty(ref _ClinicName, value); }
		}

		public string Phone
		{
			get { return _Phone; }
			set { SetProperty(ref _Phone, value); }
		}

		public string Address
		{
			get { return _Address; }
			set { SetProperty(ref _Address, value); }
		}

		public string City
		{
			get { return _City; }
			set { SetProperty(ref _City, value); }
		}

		public string Province
		{
			get { return _Province; }
			set { SetProperty(ref _Province, value); }
		}

		public string Postal
		{
			get { return _Postal; }
			set { SetProperty(ref _Postal, value); }
		}

		public string Country
		{
			get { return _Country; }
			set { SetProperty(ref _Country, value); }
		}
	}
}
