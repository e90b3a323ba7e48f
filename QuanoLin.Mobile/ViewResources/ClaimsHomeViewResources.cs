/*
 * Supplies seven strings for ClaimsHomeViewModel, which resolves through the Claims view-model
 * namespace. Each is a public property tagged ViewResource that returns a private field and passes
 * writes, with its own name, to the base class's SetProperty. EmptyList1 and EmptyList2 are
 * separate properties with separate fields, and EmptyListFilter is a third, distinct one.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels.Claims;

namespace QuanoLin.Mobile.ViewResources
{
	public class ClaimsHomeViewResources : SymeFen.Mobile.Core.ViewResources
	{
		protected override System.Type ViewModelType { get { return typeof(ClaimsHomeViewModel); } }
		#region ClaimsHomeViewModel

		[ViewResource]
		public string EmptyList1
		{
			get { return _EmptyList1; }
			// The name literal here matches the identifier EmptyList1 exactly. The numbered names
			// must stay in step with their literals if either is changed.
			set { SetProperty<string>(ref _EmptyList1, value, "EmptyList1"); }
		}
		#endregion //ClaimsHomeViewModel

		#region ClaimsHomeViewModel

		[ViewResource]
		public string EmptyList2
		{
			get { return _EmptyList2; }
			set { SetProperty<string>(ref _EmptyList2, value, "EmptyList2"); }
		}
		#endregion // ClaimsHomeViewModel

		#region ClaimsHomeViewModel

		[ViewResource]
		public string SubmitButtonText
		{
			get { return _SubmitButtonText; }
			set { SetProperty<string>(ref _SubmitButtonText, value, "SubmitButtonText"); }
		}
		#endregion //ClaimsHomeViewModel

		#region ClaimsHomeViewModel

		[ViewResource]
		public string LoadMoreButtonText
		{
			get { return _LoadMoreButtonText; }
			set { SetProperty<string>(ref _LoadMoreButtonText, value, "LoadMoreButtonText"); }
		}
		#endregion //ClaimsHomeViewModel

		#region ClaimsHomeViewModel

		[ViewResource]
		public string FilterText
		{
			get { return _FilterText; }
			set { SetProperty<string>(ref _FilterText, value, "FilterText"); }
		}
		#endregion //ClaimsHomeViewModel

		#region ClaimsHomeViewModel

		[ViewResource]
		public string EmptyListFilter
		{
			get { return _EmptyListFilter; }
			set { SetProperty<string>(ref _EmptyListFilter, value, "EmptyListFilter"); }
		}
		#endregion //ClaimsHomeViewModel

		#region ClaimsHomeViewModel

		[ViewResource]
		public string ClearFilterButtonText
		{
			get { return _ClearFilterButtonText; }
			set { SetProperty<string>(ref _ClearFilterButtonText, value, "ClearFilterButtonText"); }
		}
		#endregion //ClaimsHomeViewModel

		/// <summary>
		/// Seven fields in property order, each starting as "", so every getter returns an empty
		/// string before its first assignment.
		/// </summary>
		string _EmptyList1		 = "";
		string _EmptyList2		 = "";
		string _SubmitButtonText		 = "";
		string _LoadMoreButtonText		 = "";
		string _FilterText		 = "";
		string _EmptyListFilter		 = "";
		string _ClearFilterButtonText		 = "";
	}
}
