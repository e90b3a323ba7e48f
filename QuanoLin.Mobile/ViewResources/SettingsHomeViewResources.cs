/*
 * Holds the seven display strings for the settings home screen, one string property per entry,
 * each backed by a private field that starts empty. The ViewModelType override pairs the class
 * with SettingsHomeViewModel. Every setter goes through the base class's SetProperty rather than
 * writing the field directly.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources
{
    public class SettingsHomeViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Pairs this resource set with SettingsHomeViewModel by overriding the base member. Each
        /// resource class in this code returns its own view model type here.
        /// </summary>
        protected override Type ViewModelType => typeof(ViewModels.Settings.SettingsHomeViewModel);

        /// <summary>
        /// Starts as an empty string, so anything that reads AccountText before a value is set gets
        /// "" rather than null; the same holds for every backing field below.
        /// </summary>
        private string _AccountText = "";

        /// <summary>
        /// Marked with ViewResource like each string property here. A new entry should follow the
        /// same shape: the attribute, an empty-string field and a SetProperty setter.
        /// </summary>
        [ViewResource]
        public string AccountText
        {
            get { return _AccountText; }
            // Passing the field by ref lets SetProperty update it in place. Assigning the field
            // directly would skip whatever SetProperty does on change.
            set { this.SetProperty(ref _AccountText, value); }
        }

        private string _AboutText = "";

        [ViewResource]
        public string AboutText
        {
            get { return _AboutText; }
            set { this.SetProperty(ref _AboutText, value); }
        }

        private string _ContactText = "";

        [ViewResource]
        public string ContactText
        {
            get { return _ContactText; }
            set { this.SetProperty(ref _ContactText, value); }
        }

        private string _TermsText = "";

        [ViewResource]
        public string TermsText
        {
            get { return _TermsText; }
            set { this.SetProperty(ref _TermsText, value); }
        }

        private string _WriteReviewText = "";

        [ViewResource]
        public string WriteReviewText
        {
            get { return _WriteReviewText; }
            set { this.SetProperty(ref _WriteReviewText, value); }
        }

        private string _FrenchText = "";

        [ViewResource]
        public string FrenchText
        {
            get { return _FrenchText; }
            set { this.SetProperty(ref _FrenchText, value); }
        }

        private string _LogoutText = "";

        [ViewResource]
        public string LogoutText
        {
            get { return _LogoutText; }
            set { this.SetProperty(ref _LogoutText, value); }
        }
    }
}
