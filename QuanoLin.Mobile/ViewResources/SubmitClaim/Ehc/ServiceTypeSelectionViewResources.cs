/*
 * Supplies the display strings for ServiceTypeSelectionViewModel by extending
 * SubmitClaimViewResources with six string entries, each stored in a private field that starts
 * empty and written through the inherited SetProperty with the property's name.
 */
using System;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc
{
    public class ServiceTypeSelectionViewResources : SubmitClaimViewResources
	{
        #region View type binding.
        /// <summary>
        /// No constructor is declared, so the class relies on the default parameterless one; only
        /// this override binds it to its view model.
        /// </summary>
        protected override Type ViewModelType
        {
            get
            {
                return typeof(QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc.ServiceTypeSelectionViewModel);
            }
        }
        #endregion

        #region Class Properties

        /// <summary>
        /// MessageText and DismissButtonText carry no summary but the same attribute as the
        /// documented entries.
        /// </summary>
        [ViewResourceAttribute]
        public string MessageText
        {
            get { return this._MessageText; }
            set
            {
                this.SetProperty<String>(ref this._MessageText, value, "MessageText");
            }
        }
        private String _MessageText = "";

		[ViewResourceAttribute]
		public String DismissButtonText
		{
			get { return this._DismissButtonText; }
			set
			{
				this.SetProperty<String>(ref this._DismissButtonText, value, "DismissButtonText");
			}
		}
		private String _DismissButtonText = "";

		/// <summary>
		/// UploadImageButtonText.
		/// </summary>
		[ViewResourceAttribute]
		public String UploadImageButtonText
		{
			get { return this._UploadImageButtonText; }
			set
			{
				// A separate field from PractitionerSelectionViewResources.UploadImageButtonText;
				// setting one leaves the other unchanged.
				this.SetProperty<String>(ref this._UploadImageButtonText, value, "UploadImageButtonText");
			}
		}
		private String _UploadImageButtonText = "";

		/// <summary>
        /// ExpandedText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ExpandedText
        {
            get { return this._ExpandedText; }
            set
            {
                this.SetProperty<String>(ref this._ExpandedText, value, "ExpandedText");
            }
        }
        private String _ExpandedText = "";

        [ViewResourceAttribute]
        public string ExpandedText2 {
            get { return _ExpandedText2; }
            set
            {
                // ExpandedText2 is its own field, not derived from ExpandedText; each is set
                // independently.
                this.SetProperty<String>(ref _ExpandedText2, value, "ExpandedText2");
            }
        }
        private String _ExpandedText2 = "";

        /// <summary>
        /// SectionText.
        /// </summary>
        [ViewResourceAttribute]
        public String SectionText
        {
            get { return this._SectionText; }
            set
            {
                this.SetProperty<String>(ref this._SectionText, value, "SectionText");
            }
        }
		/// <summary>
		/// Starts empty, like the other five fields in the class.
		/// </summary>
		private String _SectionText = "";
        #endregion
    }
}
