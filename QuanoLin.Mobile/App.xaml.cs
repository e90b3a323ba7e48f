/*
 * Sets up the Xamarin.Forms application: the constructor turns on experimental Essentials features
 * and records version history. It then names the MonkeyCache store, shows the first page inside a
 * themed NavigationPage and starts a background download of shared content. The first page is
 * chosen from first-launch status and the stored token and application state. On start, App Center
 * starts and a "logoutRequested" handler is registered that wipes the session and cache, swaps the
 * navigation stack to the login page and downloads shared content again.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Distribute;
using MonkeyCache.SQLite;
using QuanoLin.Mobile.Services;
using QuanoLin.Mobile.Views.Account;
using QuanoLin.Mobile.Views.Onboarding;
using SymeFen.Identity;
using SymeFen.Mobile.Core.Manager;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        private MessagingManager _MessagingManager;

        public App()
        {
            ExperimentalFeatures.Enable("EmailAttachments_Experimental", "ShareFileRequest_Experimental");
            // Tracking must run before DeterminMainPage reads IsFirstLaunchEver.
            VersionTracking.Track();
            // The cache id is set before anything touches Barrel, including the download started
            // at the end of the constructor.
            Barrel.ApplicationId = "iuoe";
            InitializeComponent();
            // InitializeComponent runs before this, so the color resources read below are already
            // loaded.
            MainPage = new NavigationPage(DeterminMainPage())
            {
                BarTextColor = (Color)Application.Current.Resources["LightTextColor"],
                BarBackgroundColor = (Color)Application.Current.Resources["PrimaryColor"]
            };

            DownloadCommonContent();
        }

        public static void DownloadCommonContent(bool force = false)
        {
            // Fire-and-forget: callers never wait for the download, and force is passed to both
            // services.
            Task.Run(() =>
            {
                ApiServicesManager.Default.ContentCacheService.GetContent(force);
                ApiServicesManager.Default.FaqApiService.GetFaqItems(DependencyService.Resolve<LocalizationService>().IsEnglish, force);
            }).ConfigureAwait(false);
        }

        private Page DeterminMainPage()
        {
            if (VersionTracking.IsFirstLaunchEver)
            {
                return new OnboardingInitialView();
            }

            // The null check comes first so IsExpired is only called on an existing token.
            if (SingletonManager<AppPreferences>.Default.TokenResponse == null || !SingletonManager<ApplicationState>.Default.IsValid() || SingletonManager<AppPreferences>.Default.TokenResponse.IsExpired())
            {
                return new LoginView();
            }

            MessagingManager.SendLoginLoadingComplete();

            try
            {
                return new Views.RootTabbedView(false);
            }
            catch
            {
                return new LoginView();
            }
        }

        private void StartListeningForMessages()
        {
            MessagingManager.Subscribe(this, "logoutRequested", async (sender) =>
            {
                SingletonManager<AppPreferences>.Default.TokenResponse = null;
                SingletonManager<ApplicationState>.Default.Clear();
                Barrel.Current.EmptyAll();

                await MainPage.Navigation.PopToRootAsync(false);
                await MainPage.Navigation.PushAsync(new LoginView());
                // After PopToRoot the stack holds the old root plus LoginView, so removing index 0
                // leaves LoginView alone and back navigation cannot return to the signed-in page.
                MainPage.Navigation.RemovePage(MainPage.Navigation.NavigationStack[0]);

                DownloadCommonContent();
            });
        }

        protected override void OnStart()
        {
            AppCenter.Start("android=<APPCENTER_ANDROID_SECRET>;ios=<APPCENTER_IOS_SECRET>", typeof(Analytics), typeof(Crashes), typeof(Distribute));
            StartListeningForMessages();
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
        
        public MessagingManager MessagingManager
        {
            get
            {
                // Resolved on first access and stored in the field, so later reads return the same
                // instance.
                return _MessagingManager == null ? _MessagingManager = DependencyService.Resolve<MessagingManager>() : _MessagingManager;
            }
        }
    }
}
