/*
 * Holds four [ViewResource] strings for OnboardingInitialViewModel, each backed by a private field
 * that starts empty and is assigned through the inherited SetProperty.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
    public class OnboardingInitialViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Uses the fully qualified System.Type, which is the same type as the plain Type written
        /// in the sibling classes.
        /// </summary>
        protected override System.Type ViewModelType => typeof(OnboardingInitialViewModel);

        #region properties
        string _WelcomeLabel = "";
        [ViewResource]
        public string WelcomeLabel
        {
            get => _WelcomeLabel;
            set => SetProperty(ref _WelcomeLabel, value);
        }

        string _GuideButtonText = "";
        [ViewResource]
        public string GuideButtonText
        {
            get => _GuideButtonText;
            set => SetProperty(ref _GuideButtonText, value);
        }

        /// <summary>
        /// GuideButtonText2 is a second, independent string beside GuideButtonText; neither is
        /// derived from the other.
        /// </summary>
        string _GuideButtonText2 = "";
        [ViewResource]
        public string GuideButtonText2
        {
            get => _GuideButtonText2;
            set => SetProperty(ref _GuideButtonText2, value);
        }

        string _FooterText = "";
        [ViewResource]
        public string FooterText
        {
            get => _FooterText;
            set => SetProperty(ref _FooterText, value);
        }

        #endregion
    }
}
