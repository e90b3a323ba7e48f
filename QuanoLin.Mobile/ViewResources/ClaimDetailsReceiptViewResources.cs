/*
 * Holds three strings for ClaimDetailsReceiptViewModel. Each is a public property tagged
 * ViewResource that is stored in a private field and written only through the base class's
 * SetProperty.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
	public class ClaimDetailsReceiptViewResources : SymeFen.Mobile.Core.ViewResources
	{
		/// <summary>
		/// This override is the only link from this class to its view model, so changing the type
		/// here re-pairs all three strings.
		/// </summary>
		protected override System.Type ViewModelType { get { return typeof(ClaimDetailsReceiptViewModel); } }
		#region ClaimDetailsReceiptViewModel

		[ViewResource]
		public string UploadedImagesText
		{
			get { return _UploadedImagesText; }
			set { SetProperty<string>(ref _UploadedImagesText, value, "UploadedImagesText"); }
		}
		#endregion // ClaimDetailsReceiptViewModel

		#region ClaimDetailsReceiptViewModel

		[ViewResource]
		public string PrimaryRelationshipCategoryText
		{
			get { return _PrimaryRelationshipCategoryText; }
			set { SetProperty<string>(ref _PrimaryRelationshipCategoryText, value, "PrimaryRelationshipCategoryText"); }
		}
		#endregion // ClaimDetailsReceiptViewModel

		#region ClaimDetailsReceiptViewModel

		[ViewResource]
		public string SubmissionDateText
		{
			get { return _SubmissionDateText; }
			set { SetProperty<string>(ref _SubmissionDateText, value, "SubmissionDateText"); }
		}
		#endregion // ClaimDetailsReceiptViewModel

		/// <summary>
		/// These start as empty strings, so each getter returns "" rather than null until a value
		/// is set.
		/// </summary>
		string _UploadedImagesText		 = "";
		string _PrimaryRelationshipCategoryText		 = "";
		string _SubmissionDateText		 = "";
	}
}
