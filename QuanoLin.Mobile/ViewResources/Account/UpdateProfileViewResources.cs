/*
 * Holds HelpText and CurrentPasswordText, the two entries shared by the UpdateBanking, UpdateEmail
 * and UpdatePassword resources, in an abstract class with no ViewModelType override, so each of
 * those subclasses names its own view model.
 */
using System;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.Account
{
	public abstract class UpdateProfileViewResources : SymeFen.Mobile.Core.ViewResources
	{
        #region Class Properties

        /// <summary>
        /// HelpText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string HelpText
        {
            get { return this._HelpText; }
            set
            {
                this.SetProperty<String>(ref this._HelpText, value, "HelpText");
            }
        }
        private String _HelpText = "";

        /// <summary>
        /// CurrentPasswordText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string CurrentPasswordText
        {
            get { return this._CurrentPasswordText; }
            set
            {
                // A subclass reads and writes this through the inherited property; the field
                // itself is private to this class.
                this.SetProperty<String>(ref this._CurrentPasswordText, value, "CurrentPasswordText");
            }
        }
		private String _CurrentPasswordText = "";

        #endregion
    }
}
