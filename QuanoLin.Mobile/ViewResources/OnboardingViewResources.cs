/*
 * Holds eight [ViewResource] strings for OnboardingViewModel, each backed by a private field that
 * starts as an empty string and is assigned through the inherited SetProperty. Five of them,
 * GuideText1 to GuideText5, are separate numbered properties rather than a collection, so adding a
 * sixth means adding another field and property in the same pattern.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
    public class OnboardingViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Reports OnboardingViewModel as the view model type to the inherited code.
        /// </summary>
        protected override Type ViewModelType => typeof(OnboardingViewModel);

        #region properties
        string _GetStartedText = "";
        [ViewResource]
        public string GetStartedText
        {
            get => _GetStartedText;
            // Passing the field by reference lets SetProperty write the new value into
            // _GetStartedText itself.
            set => SetProperty(ref _GetStartedText, value);
        }

        string _GoBackText = "";
        [ViewResource]
        public string GoBackText
        {
            get => _GoBackText;
            set => SetProperty(ref _GoBackText, value);
        }

        string _GuideSubHeaderText = "";
        [ViewResource]
        public string GuideSubHeaderText
        {
            get => _GuideSubHeaderText;
            set => SetProperty(ref _GuideSubHeaderText, value);
        }

        string _GuideText1 = "";
        [ViewResource]
        public string GuideText1
        {
            get => _GuideText1;
            set => SetProperty(ref _GuideText1, value);
        }

        string _GuideText2 = "";
        [ViewResource]
        public string GuideText2
        {
            get => _GuideText2;
            set => SetProperty(ref _GuideText2, value);
        }

        string _GuideText3 = "";
        [ViewResource]
        public string GuideText3
        {
            get => _GuideText3;
            set => SetProperty(ref _GuideText3, value);
        }

        string _GuideText4 = "";
        [ViewResource]
        public string GuideText4
        {
            get => _GuideText4;
            set => SetProperty(ref _GuideText4, value);
        }

        string _GuideText5 = "";
        [ViewResource]
        public string GuideText5
        {
            get => _GuideText5;
            set => SetProperty(ref _GuideText5, value);
        }
        #endregion
    }
}
