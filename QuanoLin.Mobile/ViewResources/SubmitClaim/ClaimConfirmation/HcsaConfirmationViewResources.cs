/*
 * Supplies the display strings for HcsaConfirmationViewModel on top of
 * ClaimConfirmationBaseViewResources, adding three string entries that each keep an
 * empty-initialised field and write through SetProperty with the property's name.
 */
using System;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.ClaimConfirmation
{
    public class HcsaConfirmationViewResources : ClaimConfirmationBaseViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                return typeof(QuanoLin.Mobile.ViewModels.SubmitClaim.ClaimConfirmation.HcsaConfirmationViewModel);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The body is empty; field initializers have already set the three fields to empty strings
        /// before it runs.
        /// </summary>
        public HcsaConfirmationViewResources()
        {

        }
        #endregion

        #region Class Properties

        /// <summary>
        /// HcsaProcessedText entry.
        /// </summary>
        [ViewResourceAttribute]
        public String HcsaProcessedText
        {
            get { return this._HcsaProcessedText; }
            set
            {
                this.SetProperty<String>(ref this._HcsaProcessedText, value, "HcsaProcessedText");
            }
        }
        private String _HcsaProcessedText = "";

        [ViewResourceAttribute]
        public string HcsaHelpText {
            // Reads the field without this., which makes no difference to what is returned.
            get { return _HcsaHelpText; }
            set
            {
                this.SetProperty<String>(ref _HcsaHelpText, value, "HcsaHelpText");
            }
        }
        private String _HcsaHelpText = "";

        [ViewResourceAttribute]
        public string HcasDetailsClaim
        {
            get { return _HcasDetailsClaim; }
            set
            {
                // The literal repeats the property name HcasDetailsClaim letter for letter.
                this.SetProperty<String>(ref _HcasDetailsClaim, value, "HcasDetailsClaim");
            }
        }
        /// <summary>
        /// Starts empty like the two fields above it.
        /// </summary>
        private String _HcasDetailsClaim = "";
        #endregion
    }
}
