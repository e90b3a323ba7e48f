/*
 * Supplies the bindable text strings for the security question update screen, on top of those it
 * inherits from UpdateProfileViewResources. The ViewModelType override pairs these resources with
 * UpdateSecurityQuestionViewModel. Each string is marked ViewResource and starts empty until it is
 * assigned. The backing fields are private, so values change only through the properties, whose
 * setters call the base SetProperty.
 */
using SymeFen.Mobile.Core;
using System;

namespace QuanoLin.Mobile.ViewResources.Account
{
    public class UpdateSecurityQuestionViewResources : UpdateProfileViewResources
    {

        protected override Type ViewModelType => typeof(ViewModels.Account.UpdateSecurityQuestionViewModel);

        private string _SecurityQuestionText = "";
        [ViewResource]
        public string SecurityQuestionText
        {
            get { return _SecurityQuestionText; }
            set { SetProperty(ref _SecurityQuestionText, value); }
        }

        private string _SecurityAnswerText = "";
        [ViewResource]
        public string SecurityAnswerText
        {
            get { return _SecurityAnswerText; }
            set { SetProperty(ref _SecurityAnswerText, value); }
        }

        private string _SecurityEmptyText = "";
        [ViewResource]
        public string SecurityEmptyText
        {
            get { return _SecurityEmptyText; }
            set { SetProperty(ref _SecurityEmptyText, value); }
        }

        private string _SecurityQuestionSelectText = "";
        [ViewResource]
        public string SecurityQuestionSelectText
        {
            get { return _SecurityQuestionSelectText; }
            set { SetProperty(ref _SecurityQuestionSelectText, value); }
        }
    }
}
