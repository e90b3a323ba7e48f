/*
 * Supplies the display strings for AddPractitionerViewModel by extending AddClinicViewResources
 * with four string entries. Each entry keeps its own empty-initialised field, returns it on read
 * and passes it by ref with its name to SetProperty on write.
 */
using System;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc
{
    public class AddPractitionerViewResources : AddClinicViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                return typeof(QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc.AddPractitionerViewModel);
            }
        }
        #endregion

        #region Constructors
         /// <summary>
         /// Parameterless constructor with an empty body; the entries are prepared entirely by the
         /// field initializers.
         /// </summary>
         public AddPractitionerViewResources()
         {

         }
        #endregion

        #region Class Properties

        /// <summary>
        /// FirstNameText lacks a summary but is marked with the same attribute as the three entries
        /// after it.
        /// </summary>
        [ViewResourceAttribute]
        public string FirstNameText
        {
            get { return this._FirstNameText; }
            set
            {
                this.SetProperty<String>(ref this._FirstNameText, value, "FirstNameText");
            }
        }
        private String _FirstNameText = "";

        /// <summary>
        /// LastNameText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string LastNameText
        {
            get { return this._LastNameText; }
            set
            {
                this.SetProperty<String>(ref this._LastNameText, value, "LastNameText");
            }
        }
        private String _LastNameText = "";

        /// <summary>
        /// PractitionerTypeText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string PractitionerTypeText
        {
            get { return this._PractitionerTypeText; }
            set
            {
                // PractitionerTypeText holds text only; this class keeps no list of types.
                this.SetProperty<String>(ref this._PractitionerTypeText, value, "PractitionerTypeText");
            }
        }
        private String _PractitionerTypeText = "";

        /// <summary>
        /// RegistrationNumberText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string RegistrationNumberText
        {
            get { return this._RegistrationNumberText; }
            set
            {
                // The literal is RegistrationNumberText, identical to the property name.
                this.SetProperty<String>(ref this._RegistrationNumberText, value, "RegistrationNumberText");
            }
        }
        /// <summary>
        /// Starts empty like the other three fields.
        /// </summary>
        private String _RegistrationNumberText = "";
        #endregion
    }
}
