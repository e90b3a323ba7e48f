/*
 * Supplies the onboarding carousel. The constructor builds five slides for the current platform,
 * each pairing an embedded image with localized text, and selects the first one. The view binds to
 * ValuePropositions and SelectedValueProposition. The two commands leave the carousel either by
 * pushing the login page or by closing the modal page. After the login push the selection is set
 * back to the first slide, so the carousel starts over when the user returns to it.
 */
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.Account;
using SymeFen.Mobile.Core;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels
{
    using ViewResources;

    public class OnboardingViewModel : ViewModel<OnboardingViewResources>
    {
        /// <summary>
        /// Slides in display order. They are assigned in the constructor only for Android or iOS,
        /// and otherwise only through the ValuePropositions setter.
        /// </summary>
        private List<ValueProposition> _ValuePropositions;
        private ValueProposition _SelectedValueProposition;

        private Command _GetStartedTappedCommand;
        private Command _GoBackTappedCommand;

        public bool ShowGetStartedButton
        {
            get => _ShowGetStartedButton;
            set => SetProperty(ref _ShowGetStartedButton, value);
        }

        /// <summary>
        /// Starts as true, so the get-started button shows unless a binding or caller turns it off.
        /// </summary>
        private bool _ShowGetStartedButton = true;

        public OnboardingViewModel()
        {
            // Onboarding draws its own screens, so the inherited navigation bar is hidden.
            this.ShowNavigationBar = false;

            // Both platform lists use the same text resources and SVG icons in the same order;
            // only the image folder (Android or iOS) differs between them.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    _ValuePropositions = new List<ValueProposition>()
                {
                    new ValueProposition()
                    {
                        // The first slide is the only one with a subheader. Slides two to five set
                        // SubText to empty, and slides three to five also carry an SVG icon
                        // alongside the image.
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.Android.1.png",
                        PrimaryText = this.StringResources.GuideText1,
                        SubText = this.StringResources.GuideSubHeaderText
                    },
                    new ValueProposition()
                    {
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.Android.2.gif",
                        PrimaryText = this.StringResources.GuideText2,
                        SubText = string.Empty
                    },
                    new ValueProposition()
                    {
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.Android.3.gif",
                        PrimaryText = this.StringResources.GuideText3,
                        SubText = string.Empty,
                        SvgIcon = "resource://QuanoLin.Mobile.Images.resources.svg"
                    },
                    new ValueProposition()
                    {
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.Android.4.gif",
                        PrimaryText = this.StringResources.GuideText4,
                        SubText = string.Empty,
                        SvgIcon = "resource://QuanoLin.Mobile.Images.settings.svg"
                    },
                    new ValueProposition()
                    {
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.Android.5.png",
                        PrimaryText = this.StringResources.GuideText5,
                        SubText = string.Empty,
                        SvgIcon = "resource://QuanoLin.Mobile.Images.resources.svg"
                    }
                };
                    break;

                case Device.iOS:
                    _ValuePropositions = new List<ValueProposition>()
                {
                    new ValueProposition()
                    {
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.iOS.1.png",
                        PrimaryText = this.StringResources.GuideText1,
                        SubText = this.StringResources.GuideSubHeaderText
                    },
                    new ValueProposition()
                    {
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.iOS.2.gif",
                        PrimaryText = this.StringResources.GuideText2,
                        SubText = string.Empty
                    },
                    new ValueProposition()
                    {
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.iOS.3.gif",
                        PrimaryText = this.StringResources.GuideText3,
                        SubText = string.Empty,
                        SvgIcon = "resource://QuanoLin.Mobile.Images.resources.svg"
                    },
                    new ValueProposition()
                    {
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.iOS.4.gif",
                        PrimaryText = this.StringResources.GuideText4,
                        SubText = string.Empty,
                        SvgIcon = "resource://QuanoLin.Mobile.Images.settings.svg"
                    },
                    new ValueProposition()
                    {
                        ImageResourcePath = "resource://QuanoLin.Mobile.Images.Onboarding.iOS.5.png",
                        PrimaryText = this.StringResources.GuideText5,
                        SubText = string.Empty,
                        SvgIcon = "resource://QuanoLin.Mobile.Images.resources.svg"
                    }
                };
                    break;
            }

            // Starts on the first slide, at index 0, so the carousel opens at the beginning.
            _SelectedValueProposition = _ValuePropositions[0];
        }

        public List<ValueProposition> ValuePropositions
        {
            get => _ValuePropositions;
            set => SetProperty(ref _ValuePropositions, value);
        }

        public ValueProposition SelectedValueProposition
        {
            get => _SelectedValueProposition;
            set => SetProperty(ref _SelectedValueProposition, value);
        }

        /// <summary>
        /// The command is created on first access and then reused, so bindings get the same Command
        /// instance each time.
        /// </summary>
        public Command GetStartedTappedCommand => _GetStartedTappedCommand ?? (_GetStartedTappedCommand = new Command(async () =>
        {
            // Records the tap under the command's name before navigating.
            TrackUserInteractionEvent(nameof(GetStartedTappedCommand));
            await this.Navigation.PushAsync(new LoginView());
            // Runs only after the push completes. It resets the carousel to slide one so the
            // carousel starts over if the user pops back from the login page.
            SelectedValueProposition = _ValuePropositions[0];
        }));

        public Command GoBackTappedCommand => _GoBackTappedCommand ?? (_GoBackTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(GoBackTappedCommand));
            // Closes the modal page that this view model was shown in.
            await this.Navigation.PopModalAsync();
        }));

        /// <summary>
        /// Plain data for one slide. It raises no change notifications, so editing a slide after it
        /// is bound does not refresh the view.
        /// </summary>
        public class ValueProposition
        {
            public string PrimaryText { get; set; }
            public string ImageResourcePath { get; set; }
            public string SubText { get; set; }

            public string SvgIcon { get; set; }
        }
    }
}
