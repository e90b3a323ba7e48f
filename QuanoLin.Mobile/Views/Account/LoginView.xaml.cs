/*
 * Plays a staged intro on the login page. A short delayed task fades in the first child of the
 * root grid, then inserts a login control that slides and fades in, and then sends a
 * loading-complete message. While the page is visible it listens for "loginComplete", which fades
 * a welcome control over the login control, pauses, and navigates onward. Grid child indexes 0, 1
 * and 2 hold the image, login and welcome controls, so the insert order matters. LoginViewXaml
 * binds the generic base page to the login resources and view model.
 */
namespace QuanoLin.Mobile.Views.Account
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using QuanoLin.Mobile.ViewModels.Account;
    using QuanoLin.Mobile.ViewResources.Account;
    using QuanoLin.Mobile.Views.Account.Controls;
    using SymeFen.Mobile.Controls;
    using SymeFen.Mobile.Core.Manager;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginView : LoginViewXaml
    {
        public LoginView()
        {
            InitializeComponent();
            InitializeInternal(false, false);

            // task will help heat up the view in a few milliseconds first because there is a delay when the view is loaded
            Task.Run(async () =>
            {
                await Task.Delay(10);
                // Animations must run on the UI thread, so the background task hands FadeImageIn
                // back to the main thread.
                Device.BeginInvokeOnMainThread(FadeImageIn);
            }).ConfigureAwait(false);
        }

        private Grid Root
        {
            // This is null when the content is not a Grid, and every animation method below
            // dereferences it.
            get { return Content as Grid; }
        }

        protected override void OnAppearing()
        {
            // The subscription is added on each appearing and removed on disappearing, so the
            // welcome sequence reacts only while the page is shown.
            ViewModel.MessagingManager.Subscribe<MessagingManager>(this, "loginComplete", (arg) =>
            {
                FadeWelcomeIn();
            });

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            ViewModel.MessagingManager.Unsubscribe<MessagingManager>(this, "loginComplete");

            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        private async void FadeImageIn()
        {
            // Awaiting the fade holds back the login control until the image is fully visible.
            await Root.Children[0].FadeTo(1, 500, Easing.CubicIn);

            LoadLogin();
        }

        private void LoadLogin()
        {
            Task.Run(async () =>
            {
                await Task.Delay(10);
                Device.BeginInvokeOnMainThread(FadeInLogin);
            }).ConfigureAwait(false);
        }

        private async void FadeInLogin()
        {
            // The control starts transparent and one page width to the right, so the translate to
            // 0 slides it in from the right edge.
            LoginControl loginControl = new LoginControl()
            {
                Opacity = 0,
                TranslationX = this.Width
            };

            if(!ViewModel.IsFrenchEnabled)
            {
                loginControl.RenderForNoFrench();
            }

            // Index 1 puts it above the image at index 0, and later code addresses it by this
            // index.
            Root.Children.Insert(1, loginControl);

            await Task.WhenAll(Root.Children[1].FadeTo(1, 250, Easing.CubicIn), Root.Children[1].TranslateTo(0, 0, 250, Easing.SinIn));

            ViewModel.MessagingManager.SendLoginLoadingComplete();
        }

        private async void FadeWelcomeIn()
        {
            // Unsubscribing first keeps a repeated message from inserting a second welcome
            // control.
            ViewModel.MessagingManager.Unsubscribe<MessagingManager>(this, "loginComplete");

            WelcomeControl welcomeControl = new WelcomeControl()
            {
                Opacity = 0
            };

            Root.Children.Insert(2, welcomeControl);

            await Task.WhenAll(Root.Children[1].FadeTo(0, 250, Easing.SinOut), Root.Children[2].FadeTo(1, 250, Easing.SinIn));

            await Task.Delay(1500);

            await ViewModel.NagivateToNextPageAfterWelcome();
          
            // When navigation ends on the terms page, the login control is restored and the
            // welcome control is removed, which leaves this page in its login state.
            if(ViewModel.Navigation.NavigationStack.LastOrDefault().GetType().Name == typeof(AcceptTermsView).Name)
            {
                Root.Children[1].Opacity = 1;
                Root.Children.Remove(Root.Children[2]);
            }
        }
    }

    public class LoginViewXaml : PrinelorContentPage<LoginViewResources, LoginViewModel>
    {
        public LoginViewXaml()
        {

        }
    }
}
