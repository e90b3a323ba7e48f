/*
 * Supplies fourteen strings for ClaimsHomeFilterViewModel. Nine form three groups of three:
 * MemberEmptyText, MemberText and MemberSelectText, and the same three suffixes for Benefit and
 * Status. Alongside these sit the apply and reset texts, ShowUploadedReceiptClaimsText, and a
 * start and end text for the claim period. Each property is tagged ViewResource, reads its private
 * field, and sends writes to the base class's SetProperty with its own name. The fields start as
 * "", so nothing reads null before assignment.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels.Claims;

namespace QuanoLin.Mobile.ViewResources
{	public class ClaimsHomeFilterViewResources : SymeFen.Mobile.Core.ViewResources
	{
		/// <summary>
		/// ClaimsHomeFilterViewModel resolves through the QuanoLin.Mobile.ViewModels.Claims import,
		/// which is the only view-model namespace this file brings in.
		/// </summary>
		protected override System.Type ViewModelType { get { return typeof(ClaimsHomeFilterViewModel); } }
		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string ApplyFilterText
		{
			get { return _ApplyFilterText; }
			// The setters here follow one shape: the backing field by reference, the new value,
			// and the property name as a literal. That literal must be edited alongside any
			// rename.
			set { SetProperty<string>(ref _ApplyFilterText, value, "ApplyFilterText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string ResetFilterText
		{
			get { return _ResetFilterText; }
			set { SetProperty<string>(ref _ResetFilterText, value, "ResetFilterText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string MemberEmptyText
		{
			get { return _MemberEmptyText; }
			set { SetProperty<string>(ref _MemberEmptyText, value, "MemberEmptyText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string MemberText
		{
			get { return _MemberText; }
			set { SetProperty<string>(ref _MemberText, value, "MemberText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string MemberSelectText
		{
			get { return _MemberSelectText; }
			set { SetProperty<string>(ref _MemberSelectText, value, "MemberSelectText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string BenefitEmptyText
		{
			get { return _BenefitEmptyText; }
			set { SetProperty<string>(ref _BenefitEmptyText, value, "BenefitEmptyText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string BenefitText
		{
			get { return _BenefitText; }
			set { SetProperty<string>(ref _BenefitText, value, "BenefitText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string ShowUploadedReceiptClaimsText
		{
			get { return _ShowUploadedReceiptClaimsText; }
			// ShowUploadedReceiptClaimsText is the one entry that is neither part of a three-way
			// group nor an apply, reset or claim-period text.
			set { SetProperty<string>(ref _ShowUploadedReceiptClaimsText, value, "ShowUploadedReceiptClaimsText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string BenefitSelectText
		{
			get { return _BenefitSelectText; }
			set { SetProperty<string>(ref _BenefitSelectText, value, "BenefitSelectText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string StatusEmptyText
		{
			get { return _StatusEmptyText; }
			set { SetProperty<string>(ref _StatusEmptyText, value, "StatusEmptyText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string StatusText
		{
			get { return _StatusText; }
			set { SetProperty<string>(ref _StatusText, value, "StatusText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string StatusSelectText
		{
			get { return _StatusSelectText; }
			set { SetProperty<string>(ref _StatusSelectText, value, "StatusSelectText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string ClaimPeriodStartText
		{
			get { return _ClaimPeriodStartText; }
			// ClaimPeriodStartText and ClaimPeriodEndText are independent strings; nothing in this
			// class relates one to the other or checks their order.
			set { SetProperty<string>(ref _ClaimPeriodStartText, value, "ClaimPeriodStartText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		#region ClaimsHomeFilterViewModel

		[ViewResource]
		public string ClaimPeriodEndText
		{
			get { return _ClaimPeriodEndText; }
			set { SetProperty<string>(ref _ClaimPeriodEndText, value, "ClaimPeriodEndText"); }
		}
		#endregion // ClaimsHomeFilterViewModel

		/// <summary>
		/// There is one field per property, fourteen in all, declared in the same order as the
		/// properties. Each empty-string default is what the getter returns until a setter runs.
		/// </summary>
		string _ApplyFilterText		 = "";
		string _ResetFilterText		 = "";
		string _MemberEmptyText		 = "";
		string _MemberText		 = "";
		string _MemberSelectText		 = "";
		string _BenefitEmptyText		 = "";
		string _BenefitText		 = "";
		string _ShowUploadedReceiptClaimsText		 = "";
		string _BenefitSelectText		 = "";
		string _StatusEmptyText		 = "";
		string _StatusText		 = "";
		string _StatusSelectText		 = "";
		string _ClaimPeriodStartText		 = "";
		string _ClaimPeriodEndText		 = "";
	}
}
