/*
 * Supplies the display strings for PractitionerSelectionViewModel by extending
 * ClinicSelectionViewResources with ten more string entries. Each entry follows one pattern: a
 * private field initialised to an empty string, a getter that returns it, and a setter that hands
 * it by reference with the property's name to the inherited SetProperty. The entries are
 * independent of one another, so they can be set in any order and none is derived from another.
 */
using System;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc
{
    public class PractitionerSelectionViewResources : ClinicSelectionViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                // Returns the view model's Type, not an instance; as an override it takes
                // precedence over any ViewModelType from ClinicSelectionViewResources.
                return typeof(QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc.PractitionerSelectionViewModel);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Body left empty; the ten fields are already empty strings before it runs.
        /// </summary>
        public PractitionerSelectionViewResources()
        {

        }
        #endregion

        #region Class Properties


        /// <summary>
        /// AddHelpText has no summary yet carries the same attribute as every other entry in the
        /// class.
        /// </summary>
        [ViewResourceAttribute]
		public String AddHelpText
		{
			get { return this._AddHelpText; }
			set
			{
				this.SetProperty<String>(ref this._AddHelpText, value, "AddHelpText");
			}
		}
		private String _AddHelpText = "";

        /// <summary>
        /// SearchNotAvailableHelpText.
        /// </summary>
        [ViewResourceAttribute]
        public String SearchNotAvailableHelpText
        {
            get { return this._SearchNotAvailableHelpText; }
            set
            {
                // SearchNotAvailableHelpText and SearchHelpText are separate strings; the class
                // holds no flag saying which applies.
                this.SetProperty<String>(ref this._SearchNotAvailableHelpText, value, "SearchNotAvailableHelpText");
            }
        }
        private String _SearchNotAvailableHelpText = "";

        /// <summary>
        /// SearchButtonText.
        /// </summary>
        [ViewResourceAttribute]
        public String SearchButtonText
        {
            get { return this._SearchButtonText; }
            set
            {
                this.SetProperty<String>(ref this._SearchButtonText, value, "SearchButtonText");
            }
        }
        private String _SearchButtonText = "";

        /// <summary>
        /// SearchHelpText.
        /// </summary>
        [ViewResourceAttribute]
        public String SearchHelpText
        {
            get { return this._SearchHelpText; }
            set
            {
                this.SetProperty<String>(ref this._SearchHelpText, value, "SearchHelpText");
            }
        }
        private String _SearchHelpText = "";

        /// <summary>
        /// FoundPractitionerSectionText.
        /// </summary>
        [ViewResourceAttribute]
        public String FoundPractitionerSectionText
        {
            get { return this._FoundPractitionerSectionText; }
            set
            {
                // The literal is FoundPractitionerSectionText, matching the property exactly; the
                // field adds only the underscore.
                this.SetProperty<String>(ref this._FoundPractitionerSectionText, value, "FoundPractitionerSectionText");
            }
        }
        private String _FoundPractitionerSectionText = "";

        /// <summary>
        /// OrText.
        /// </summary>
        [ViewResourceAttribute]
        public String OrText
        {
            get { return this._OrText; }
            set
            {
                // OrText is a stored string like the rest; it is not built from other entries.
                this.SetProperty<String>(ref this._OrText, value, "OrText");
            }
        }
        private String _OrText = "";

		/// <summary>
        /// PhoneText.
        /// </summary>
        [ViewResourceAttribute]
        public String PhoneText
        {
            get { return this._PhoneText; }
            set
            {
                // PhoneText and PostalText hold text only; this class stores no phone number or
                // postal code.
                this.SetProperty<String>(ref this._PhoneText, value, "PhoneText");
            }
        }
        private String _PhoneText = "";

        /// <summary>
        /// PostalText.
        /// </summary>
        [ViewResourceAttribute]
        public String PostalText
        {
            get { return this._PostalText; }
            set
            {
                this.SetProperty<String>(ref this._PostalText, value, "PostalText");
            }
        }
        private String _PostalText = "";
        /// <summary>
        /// UploadImageButtonText.
        /// </summary>
        [ViewResourceAttribute]
        public String UploadImageButtonText
        {
            get { return this._UploadImageButtonText; }
            set
            {
                // Separate from the same-named entry in ServiceTypeSelectionViewResources; each
                // class declares its own field.
                this.SetProperty<String>(ref this._UploadImageButtonText, value, "UploadImageButtonText");
            }
        }
        private String _UploadImageButtonText = "";

        /// <summary>
        /// UploadImageHelpText.
        /// </summary>
        [ViewResourceAttribute]
        public String UploadImageHelpText
        {
            get { return this._UploadImageHelpText; }
            set
            {
                this.SetProperty<String>(ref this._UploadImageHelpText, value, "UploadImageHelpText");
            }
        }
        /// <summary>
        /// Last of the ten fields; starts empty like the others.
        /// </summary>
        private String _UploadImageHelpText = "";
        #endregion
    }
}
