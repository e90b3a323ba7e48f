/*
 * Drives a multi-step account activation screen in which each activation state from the view model
 * gets its own control in row 1 of the grid. A state change, whether from a view model property
 * notification or the Next button, builds the new control off-screen. It then animates the control
 * in while the previous one slides and fades out, and stretches the progress bar to the view
 * model's percentage. Terms text is pushed into the terms control whenever it is the newest child
 * of the grid.
 */
using QuanoLin.Mobile.Triggers;
using QuanoLin.Mobile.ViewModels.Account;
using SymeFen.Mobile.Controls;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivationView : ActivationViewXaml
    {
        /// <summary>
        /// The control currently shown in grid row 1; it is replaced on every transition, and the
        /// old one is removed only after its exit animation ends.
        /// </summary>
        View _currentContentView;

        /// <summary>
        /// Shows the first state's content before the username and login view model are set, then
        /// loads any terms text already available.
        /// </summary>
        public ActivationView(string username, LoginViewModel loginViewModel)
        {
            InitializeComponent();

            InitializeInternal(listenPropertyChanged: true, useLightWindowColor: false);

            ShowContentBasedOnActivationState(false);
            ViewModel.CurrentUsername = username;

            ViewModel.LoginViewModel = loginViewModel;

            SetTermsContent(ViewModel.TermsContent);
        }

        /// <summary>
        /// Keeps the progress bar's translation in step with the full-width track so the bar's fill
        /// starts from the same origin as the track.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            progress.TranslationX = totalProgress.TranslationX;
            progress.TranslationY = totalProgress.TranslationY;
            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// Returning true consumes the press: when the hardware back button is not allowed, the
        /// view model's command handles it instead of normal back navigation.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (!ViewModel.AllowHardwareBackButton)
            {
                ViewModel.HardwareBackButtonTappedCommand.Execute(null);
            }

            return !ViewModel.AllowHardwareBackButton;
        }

        /// <summary>
        /// A state change transitions in the direction given by WasNavigatingBack; terms text is
        /// applied on the main thread because it updates a web view.
        /// </summary>
        protected override void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(ViewModel.CurrentActivationState)))
            {
                ShowContentBasedOnActivationState(ViewModel.WasNavigatingBack);
            }
            else if (e.PropertyName.Equals(nameof(ViewModel.TermsContent)))
            {
                Device.BeginInvokeOnMainThread(() => SetTermsContent(ViewModel.TermsContent));
            }

            base.OnViewModelPropertyChanged(sender, e);
        }

        void NextButton_Clicked(object sender, EventArgs e)
        {
            // The transition after the command always runs forward, using the default goingBack
            // value of false.
            ViewModel.NextTappedCommand.Execute(null);
            ShowContentBasedOnActivationState();
        }

        void ToolBarItem_Clicked(object sender, EventArgs e)
        {
            ViewModel.CloseTappedCommand.Execute(null);
        }

        /// <summary>
        /// Removes the current content and then translates and fades the new content to view it
        /// based whether we are going back or forward. We also layout the progress bar with a 
        /// translation, to show the next step being taken, as quoted by product management;
        /// "I want the bar to start at the account details, as it is within the journey its not a
        /// separate popup"
        /// </summary>
        async void ShowContentBasedOnActivationState(bool goingBack = false)
        {
            // Progress width is the fraction times the track width, for example 0.5 * 300 gives a
            // 150-wide bar at the track's position.
            Rectangle progressRectangle = new Rectangle(totalProgress.X, totalProgress.Y,
                ViewModel.ProgressPercent * totalProgress.Width, totalProgress.Height);
            // The bar is hidden for the activation state whose value is 0 and visible for every
            // later state.
            progress.Opacity = ViewModel.CurrentActivationState == 0 ? 0 : 1;

            // The outgoing view is kept in a local because the field is overwritten before the
            // animations that need it run.
            var viewToRemove = _currentContentView;
            _currentContentView = CreateContentViewFromState(goingBack);

            if (viewToRemove != null)
            {
                // Going back, the old view slides right by the grid width; going forward, it moves
                // left. All animations run together for 250 ms.
                if (goingBack)
                {
                    await Task.WhenAll(
                        _currentContentView.FadeTo(1, 250, Easing.SinIn),
                        _currentContentView.TranslateTo(0, _currentContentView.TranslationY, 250, Easing.SinIn),
                        viewToRemove.TranslateTo(grid.Width, viewToRemove.TranslationY, 250, Easing.SinOut),
                        viewToRemove.FadeTo(0, 250, Easing.SinOut),
                        progress.LayoutTo(progressRectangle, 250, Easing.CubicIn));
                }
                else
                {
                    await Task.WhenAll(
                        _currentContentView.FadeTo(1, 250, Easing.SinIn),
                        _currentContentView.TranslateTo(0, _currentContentView.TranslationY, 250, Easing.SinIn),
                        viewToRemove.TranslateTo(grid.X - viewToRemove.TranslationX, viewToRemove.TranslationY,
                            250, Easing.SinOut),
                        viewToRemove.FadeTo(0, 250, Easing.SinOut),
                        progress.LayoutTo(progressRectangle, 250, Easing.CubicIn));
                }

                // The old view is removed only once every animation has completed, so it stays
                // visible while it fades.
                grid.Children.Remove(viewToRemove);
            }
            else
            {
                // With no previous view, the new content just fades in and scales to 1 alongside
                // the progress bar.
                if (goingBack)
                {
                    await Task.WhenAll(
                        _currentContentView.FadeTo(1, 250, Easing.SinIn),
                        _currentContentView.ScaleTo(1, 250, Easing.SinIn),
                        progress.LayoutTo(progressRectangle, 250, Easing.CubicIn));
                }
                else
                {
                    await Task.WhenAll(
                        _currentContentView.FadeTo(1, 250, Easing.SinIn),
                        _currentContentView.ScaleTo(1, 250, Easing.SinIn),
                        progress.LayoutTo(progressRectangle, 250, Easing.CubicIn));
                }
            }
        }

        /// <summary>
        /// Builds the control for the current state, positions it off-screen with opacity 0, and
        /// adds it to the grid so the transition can animate it in.
        /// </summary>
        View CreateContentViewFromState(bool goingBack)
        {
            View view = null;
            // Defaults are full width, top-aligned and no margin; individual states override
            // these.
            LayoutOptions horizontal = LayoutOptions.FillAndExpand;
            LayoutOptions vertical = LayoutOptions.StartAndExpand;
            Thickness margin = new Thickness(0);

            //  We create and set centre content for the passed in activation state
            switch (ViewModel.CurrentActivationState)
            {
                case ActivationViewModel.ActivationState.PasswordSetup:
                    view = new ScrollView()
                    {
                        Content = new Controls.NewPasswordControl()
                        {
                            DoneCommand = ViewModel.NextTappedCommand
                        }
                    };
                    break;
                case ActivationViewModel.ActivationState.TermsAndConditions:
                    view = new Controls.TermsControl();
                    margin = new Thickness(0);
                    vertical = LayoutOptions.FillAndExpand;
                    (view as Controls.TermsControl).SetWebViewContent(ViewModel.TermsContent);
                    break;
                case ActivationViewModel.ActivationState.EmailSetup:
                    view = new Controls.EmailSetupControl()
                    {
                        DoneCommand = ViewModel.NextTappedCommand
                    };
                    break;
                case ActivationViewModel.ActivationState.SecurityQuestion:
                    view = new Controls.SecurityQuestionsControl()
                    {
                        DoneCommand = ViewModel.NextTappedCommand
                    };
                    // The platform-specific margin comes from application resources and is
                    // converted from OnPlatform to a Thickness.
                    margin = (OnPlatform<Thickness>)Application.Current.Resources["PlatformDefaultMargin"];
                    break;
                case ActivationViewModel.ActivationState.ConditionsOfUse:
                    view = new Controls.ConditionsOfUseControl();
                    margin = new Thickness(0);
                    break;
                case ActivationViewModel.ActivationState.Completed:
                    view = new Controls.ActivationSuccessControl();
                    horizontal = LayoutOptions.CenterAndExpand;
                    vertical = LayoutOptions.CenterAndExpand;
                    break;
                default:
                    // Any state without a case here stops the transition with an exception.
                    throw new System.Exception("Unknown activation state, this should never happen!");
            }

            view.Opacity = 0;
            // Entry offset depends on direction: with a 400-wide grid, going back starts the view
            // at -800 and going forward starts it at 400; both then animate to 0.
            view.TranslationX = goingBack ? grid.Width * -2 : grid.Width;
            view.HorizontalOptions = horizontal;
            view.VerticalOptions = vertical;
            view.Margin = margin;
            Grid.SetRow(view, 1);
            // Adding last makes the new view the grid's final child, which SetTermsContent relies
            // on.
            grid.Children.Add(view);

            return view;
        }

        /// <summary>
        /// Sets the text only when the grid's last child is the terms control; otherwise the call
        /// does nothing.
        /// </summary>
        void SetTermsContent(string text)
        {
            (grid.Children.LastOrDefault() as Controls.TermsControl)?.SetWebViewContent(text);
        }
    }
}
