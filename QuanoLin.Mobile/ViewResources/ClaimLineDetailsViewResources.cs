/*
 * Supplies twelve strings for ClaimLineDetailsViewModel. Each public property carries the
 * ViewResource attribute, returns its private field on read, and hands writes to the base class's
 * SetProperty along with its own name. Eight of these names match properties on
 * ClaimDetailsViewResources, and UploadedImagesText and PrimaryRelationshipCategoryText also match
 * the receipt resources. Every class keeps separate fields, however, so values must be set on each
 * instance that needs them. ExplainationOfBenefitsEmail, ExplainationOfBenefitsBottomLabel and
 * ClaimLineMessageHeader have no counterpart in the other resource classes here.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
	public class ClaimLineDetailsViewResources : SymeFen.Mobile.Core.ViewResources
	{
		/// <summary>
		/// Names ClaimLineDetailsViewModel as the paired view model; the type comes from the
		/// QuanoLin.Mobile.ViewModels namespace imported above.
		/// </summary>
		protected override System.Type ViewModelType { get { return typeof(ClaimLineDetailsViewModel); } }
		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string ExplainationOfBenefitsEmail
		{
			get { return _ExplainationOfBenefitsEmail; }
			// Like every setter below, this passes the property name as a literal. The literal
			// does not follow a rename of the property on its own, so both must change together.
			set { SetProperty<string>(ref _ExplainationOfBenefitsEmail, value, "ExplainationOfBenefitsEmail"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		/// <summary>
		/// This is an ordinary string property, and its setter applies no format check of its own
		/// before calling SetProperty.
		/// </summary>
		[ViewResource]
		public string ExplainationOfBenefitsBottomLabel
		{
			get { return _ExplainationOfBenefitsBottomLabel; }
			set { SetProperty<string>(ref _ExplainationOfBenefitsBottomLabel, value, "ExplainationOfBenefitsBottomLabel"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string ExplainationOfBenefitsButtonLabel
		{
			get { return _ExplainationOfBenefitsButtonLabel; }
			set { SetProperty<string>(ref _ExplainationOfBenefitsButtonLabel, value, "ExplainationOfBenefitsButtonLabel"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string PrimaryRelationshipCategoryText
		{
			get { return _PrimaryRelationshipCategoryText; }
			set { SetProperty<string>(ref _PrimaryRelationshipCategoryText, value, "PrimaryRelationshipCategoryText"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string ClaimLineMessageHeader
		{
			get { return _ClaimLineMessageHeader; }
			set { SetProperty<string>(ref _ClaimLineMessageHeader, value, "ClaimLineMessageHeader"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string PayeeTypeText
		{
			get { return _PayeeTypeText; }
			set { SetProperty<string>(ref _PayeeTypeText, value, "PayeeTypeText"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string ServiceDescriptionText
		{
			get { return _ServiceDescriptionText; }
			set { SetProperty<string>(ref _ServiceDescriptionText, value, "ServiceDescriptionText"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string ProcessDateText
		{
			get { return _ProcessDateText; }
			set { SetProperty<string>(ref _ProcessDateText, value, "ProcessDateText"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string ServiceDateText
		{
			get { return _ServiceDateText; }
			set { SetProperty<string>(ref _ServiceDateText, value, "ServiceDateText"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string SubmittedAmountText
		{
			get { return _SubmittedAmountText; }
			set { SetProperty<string>(ref _SubmittedAmountText, value, "SubmittedAmountText"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string PaidAmountText
		{
			get { return _PaidAmountText; }
			set { SetProperty<string>(ref _PaidAmountText, value, "PaidAmountText"); }
		}
		#endregion // ClaimLineDetailsViewModel

		#region ClaimLineDetailsViewModel

		[ViewResource]
		public string UploadedImagesText
		{
			get { return _UploadedImagesText; }
			set { SetProperty<string>(ref _UploadedImagesText, value, "UploadedImagesText"); }
		}
		#endregion // ClaimLineDetailsViewModel

		/// <summary>
		/// There are twelve backing fields, one per property in declaration order. Each starts as
		/// "", so unassigned resources read as empty rather than null. Adding a resource means
		/// adding both a field here and a property above.
		/// </summary>
		string _ExplainationOfBenefitsEmail		 = "";
		string _ExplainationOfBenefitsBottomLabel		 = "";
		string _ExplainationOfBenefitsButtonLabel		 = "";
		string _PrimaryRelationshipCategoryText		 = "";
		string _ClaimLineMessageHeader		 = "";
		string _PayeeTypeText		 = "";
		string _ServiceDescriptionText		 = "";
		string _ProcessDateText		 = "";
		string _ServiceDateText		 = "";
		string _SubmittedAmountText		 = "";
		string _PaidAmountText		 = "";
		string _UploadedImagesText		 = "";
	}
}
