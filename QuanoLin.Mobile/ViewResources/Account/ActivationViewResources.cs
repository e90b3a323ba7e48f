/*
 * Supplies the display strings for ActivationViewModel as a flat set of string properties, each
 * backed by a private field that starts as an empty string. Reads return the field unchanged,
 * while every write goes through the inherited SetProperty with the field passed by reference and
 * the property's name as a literal. The class derives straight from
 * SymeFen.Mobile.Core.ViewResources, not from UpdateProfileViewResources, so its password entries
 * are its own declarations. No property reads or updates another, so the entries can be set in any
 * order.
 */
using System;

using QuanoLin.Mobile.ViewModels.Account;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.Account
{
    public class ActivationViewResources : SymeFen.Mobile.Core.ViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                // Returns the Type object for ActivationViewModel, not an instance; it is the only
                // place in the class that names the view model.
                return typeof(QuanoLin.Mobile.ViewModels.Account.ActivationViewModel);
            }
        }
        #endregion

        #region Constructors

        #endregion

        #region Class Properties

        /// <summary>
        /// TitleStep1 entry.
        /// </summary>
        [ViewResourceAttribute]
        public string TitleStep1
        {
            // Until a value is set, the getter returns the empty string from the field
            // initializer, never null.
            get { return this._TitleStep1; }
            set
            {
                // The setter does not assign the field; because it is passed by ref, SetProperty
                // is where the new value is written.
                this.SetProperty<String>(ref this._TitleStep1, value, "TitleStep1");
            }
        }
        /// <summary>
        /// The property is typed string and the field String; both name System.String, so the mix
        /// has no effect.
        /// </summary>
        private String _TitleStep1 = "";
        /// <summary>
        /// TitleStep2 entry.
        /// </summary>
        [ViewResourceAttribute]
        public string TitleStep2
        {
            get { return this._TitleStep2; }
            set
            {
                // Same shape as TitleStep1; copying this block for a new entry means changing the
                // field in three places and the literal once.
                this.SetProperty<String>(ref this._TitleStep2, value, "TitleStep2");
            }
        }
        private String _TitleStep2 = "";
        /// <summary>
        /// TitleStep3 entry.
        /// </summary>
        [ViewResourceAttribute]
        public string TitleStep3
        {
            get { return this._TitleStep3; }
            set
            {
                // A copied block that kept TitleStep2 in this literal would still write
                // _TitleStep3 but pass SetProperty the wrong name.
                this.SetProperty<String>(ref this._TitleStep3, value, "TitleStep3");
            }
        }
        private String _TitleStep3 = "";
        /// <summary>
        /// ButtomBackText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ButtomBackText
        {
            get { return this._ButtomBackText; }
            set
            {
                // The literal is spelled ButtomBackText to match the property; respelling only one
                // of the two would leave them out of step.
                this.SetProperty<String>(ref this._ButtomBackText, value, "ButtomBackText");
            }
        }
        private String _ButtomBackText = "";
        /// <summary>
        /// _ButtonNextText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ButtonNextText
        {
            get { return this._ButtonNextText; }
            set
            {
                // Passes ButtonNextText, the property name; the field differs from it only by the
                // leading underscore.
                this.SetProperty<String>(ref this._ButtonNextText, value, "ButtonNextText");
            }
        }
        private String _ButtonNextText = "";
        /// <summary>
        /// ButtonAgreeText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ButtonAgreeText
        {
            get { return this._ButtonAgreeText; }
            set
            {
                // Stored apart from ButtomBackText and ButtonNextText; nothing in this class
                // chooses which of them a view shows.
                this.SetProperty<String>(ref this._ButtonAgreeText, value, "ButtonAgreeText");
            }
        }
        private String _ButtonAgreeText = "";
        /// <summary>
        /// Step2PasswordHelpText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string Step2PasswordHelpText
        {
            get { return this._Step2PasswordHelpText; }
            set
            {
                // The Step2 help, email and password entries are separate strings; setting one
                // leaves the others untouched.
                this.SetProperty<String>(ref this._Step2PasswordHelpText, value, "Step2PasswordHelpText");
            }
        }
        private String _Step2PasswordHelpText = "";
        /// <summary>
        /// CurrentPasswordText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string CurrentPasswordText
        {
            get { return this._CurrentPasswordText; }
            set
            {
                // Declared here on its own, apart from
                // UpdateProfileViewResources.CurrentPasswordText, since this class does not
                // inherit from that one; the two hold separate values.
                this.SetProperty<String>(ref this._CurrentPasswordText, value, "CurrentPasswordText");
            }
        }
        private String _CurrentPasswordText = "";
        /// <summary>
        /// NewPasswordText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string NewPasswordText
        {
            get { return this._NewPasswordText; }
            set
            {
                // Likewise distinct from the NewPasswordText declared in
                // UpdatePasswordViewResources; each object keeps its own copy.
                this.SetProperty<String>(ref this._NewPasswordText, value, "NewPasswordText");
            }
        }
        private String _NewPasswordText = "";
        /// <summary>
        /// ConfirmPasswordText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ConfirmPasswordText
        {
            get { return this._ConfirmPasswordText; }
            set
            {
                // Follows the same pattern as NewPasswordText, with its own field and literal.
                this.SetProperty<String>(ref this._ConfirmPasswordText, value, "ConfirmPasswordText");
            }
        }
        private String _ConfirmPasswordText = "";
        /// <summary>
        /// Step2EmailHelpText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string Step2EmailHelpText
        {
            get { return this._Step2EmailHelpText; }
            set
            {
                this.SetProperty<String>(ref this._Step2EmailHelpText, value, "Step2EmailHelpText");
            }
        }
        private String _Step2EmailHelpText = "";
        /// <summary>
        /// Step2EmailText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string Step2EmailText
        {
            get { return this._Step2EmailText; }
            set
            {
                // Step2EmailText and Step2EmailConfirmText are two fields; the class does not
                // compare or copy between them.
                this.SetProperty<String>(ref this._Step2EmailText, value, "Step2EmailText");
            }
        }
        private String _Step2EmailText = "";
        /// <summary>
        /// Step2EmailConfirmText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string Step2EmailConfirmText
        {
            get { return this._Step2EmailConfirmText; }
            set
            {
                this.SetProperty<String>(ref this._Step2EmailConfirmText, value, "Step2EmailConfirmText");
            }
        }
        private String _Step2EmailConfirmText = "";
        /// <summary>
        /// SecurityHelpText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string SecurityHelpText
        {
            get { return this._SecurityHelpText; }
            set
            {
                this.SetProperty<String>(ref this._SecurityHelpText, value, "SecurityHelpText");
            }
        }
        private String _SecurityHelpText = "";
        /// <summary>
        /// SecurityQuestionText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string SecurityQuestionText
        {
            get { return this._SecurityQuestionText; }
            set
            {
                // The five Security entries sit in unrelated fields; no Security setter touches
                // another Security field.
                this.SetProperty<String>(ref this._SecurityQuestionText, value, "SecurityQuestionText");
            }
        }
        private String _SecurityQuestionText = "";
        /// <summary>
        /// SecurityEmptyText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string SecurityEmptyText
        {
            get { return this._SecurityEmptyText; }
            set
            {
                // SecurityEmptyText is an ordinary stored string; the class does not fall back to
                // it when another entry is empty.
                this.SetProperty<String>(ref this._SecurityEmptyText, value, "SecurityEmptyText");
            }
        }
        private String _SecurityEmptyText = "";
        /// <summary>
        /// SecurityAnswerText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string SecurityAnswerText
        {
            get { return this._SecurityAnswerText; }
            set
            {
                this.SetProperty<String>(ref this._SecurityAnswerText, value, "SecurityAnswerText");
            }
        }
        private String _SecurityAnswerText = "";
        /// <summary>
        /// SecurityQuestionSelectText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string SecurityQuestionSelectText
        {
            get { return this._SecurityQuestionSelectText; }
            set
            {
                this.SetProperty<String>(ref this._SecurityQuestionSelectText, value, "SecurityQuestionSelectText");
            }
        }
        private String _SecurityQuestionSelectText = "";
        /// <summary>
        /// ActivationCompleteText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ActivationCompleteText
        {
            get { return this._ActivationCompleteText; }
            set
            {
                this.SetProperty<String>(ref this._ActivationCompleteText, value, "ActivationCompleteText");
            }
        }
        private String _ActivationCompleteText = "";
        /// <summary>
        /// TitleStepComplete entry.
        /// </summary>
        [ViewResourceAttribute]
        public string TitleStepComplete
        {
            get { return this._TitleStepComplete; }
            set
            {
                // TitleStepComplete is a fourth title entry alongside TitleStep1 to TitleStep3;
                // the class keeps no step counter that would select among them.
                this.SetProperty<String>(ref this._TitleStepComplete, value, "TitleStepComplete");
            }
        }
        private String _TitleStepComplete = "";
        /// <summary>
        /// ButtonComplete entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ButtonComplete
        {
            // The backing field is _buttonComplete in lower camel case, unlike the rest of the
            // class.
            get { return this._buttonComplete; }
            set
            {
                // The literal is the property name ButtonComplete, not the field name; only the
                // property name has to match.
                this.SetProperty<String>(ref this._buttonComplete, value, "ButtonComplete");
            }
        }
        private String _buttonComplete = "";
        #endregion
    }
}
