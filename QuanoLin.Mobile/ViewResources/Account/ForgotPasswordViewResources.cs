/*
 * Supplies the display strings for ForgotPasswordViewModel: seven string properties, each with a
 * private field initialised to an empty string. Getters return the field directly and setters hand
 * the field by reference, plus the property's name, to the inherited SetProperty. Two fields,
 * _labelText and _usernameEntry, use lower-case names unlike the rest, which matters only when
 * editing the getters and setters that refer to them.
 */
using System;

using QuanoLin.Mobile.ViewModels.Account;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.Account
{
	public class ForgotPasswordViewResources : SymeFen.Mobile.Core.ViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                // Pairs these strings with ForgotPasswordViewModel by Type, without creating the
                // view model.
                return typeof(QuanoLin.Mobile.ViewModels.Account.ForgotPasswordViewModel);
            }
        }
        #endregion

        #region Constructors

        #endregion

        #region Class Properties

        /// <summary>
        /// NextButtonText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string NextButtonText
        {
            get { return this._NextButtonText; }
            set
            {
                this.SetProperty<String>(ref this._NextButtonText, value, "NextButtonText");
            }
        }
        private String _NextButtonText = "";

        /// <summary>
        /// DoneButtonText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string DoneButtonText
        {
            get { return this._DoneButtonText; }
            set
            {
                // NextButtonText and DoneButtonText are stored independently; nothing here picks
                // one over the other.
                this.SetProperty<String>(ref this._DoneButtonText, value, "DoneButtonText");
            }
        }
        private String _DoneButtonText = "";
        /// <summary>
        /// LabelText entry.
        /// </summary>
        [ViewResourceAttribute]
        public String LabelText
        {
            // Reads _labelText, the lower-case field, not a _LabelText field.
            get { return this._labelText; }
            set
            {
                // The literal is the property name LabelText, so it differs from the field name in
                // case and underscore.
                this.SetProperty<String>(ref this._labelText, value, "LabelText");
            }
        }
        private String _labelText = "";
        /// <summary>
        /// UsernameEntry entry.
        /// </summary>
        [ViewResourceAttribute]
        public string UsernameEntry
        {
            get { return this._usernameEntry; }
            set
            {
                // Same lower-case field pattern as LabelText; the name passed stays UsernameEntry.
                this.SetProperty<String>(ref this._usernameEntry, value, "UsernameEntry");
            }
        }
        /// <summary>
        /// This field is separate from the _UsernameEntry fields in LoginViewResources and
        /// AuthenticateViewResources.
        /// </summary>
        private String _usernameEntry = "";

        /// <summary>
        /// AnswerEntry entry.
        /// </summary>
        [ViewResourceAttribute]
        public string AnswerEntry
        {
            get { return this._AnswerEntry; }
            set
            {
                this.SetProperty<String>(ref this._AnswerEntry, value, "AnswerEntry");
            }
        }
        private String _AnswerEntry = "";
        /// <summary>
        /// CompleteTitle entry.
        /// </summary>
        [ViewResourceAttribute]
        public string CompleteTitle
        {
            get { return this._CompleteTitle; }
            set
            {
                // CompleteTitle and CompleteMessage are ordinary stored strings; nothing in this
                // class sets them.
                this.SetProperty<String>(ref this._CompleteTitle, value, "CompleteTitle");
            }
        }
        private String _CompleteTitle = "";
        /// <summary>
        /// CompleteMessage entry.
        /// </summary>
        [ViewResourceAttribute]
        public string CompleteMessage
        {
            get { return this._CompleteMessage; }
            set
            {
                this.SetProperty<String>(ref this._CompleteMessage, value, "CompleteMessage");
            }
        }
        private String _CompleteMessage = "";
		#endregion
    }
}
