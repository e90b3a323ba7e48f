/*
 * Root tabbed page shown inside a NavigationPage. It puts an SVG logo in the navigation bar for
 * the home tab and a bold title label for the other tabs, swapping them whenever the current tab
 * changes. Through MessagingManager it handles two messages: "gotohome" selects the first tab, and
 * "logoutRequested" schedules Unsubscribe shortly afterwards on the main thread. Unsubscribe
 * detaches the tab-change handler and both subscriptions. It then has each known tab view model,
 * and the coverage view, drop their own subscriptions, and clears each child's binding context.
 */
using System;
using System.Threading.Tasks;

using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;

using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.Views.Home;
using QuanoLin.Mobile.Views.Claims;
using QuanoLin.Mobile.Views.Coverage;
using QuanoLin.Mobile.Views.Resources;
using QuanoLin.Mobile.Views.Settings;
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.ViewModels.Claims;
using QuanoLin.Mobile.ViewModels.Resources;
using QuanoLin.Mobile.ViewModels.Settings;

using FFImageLoading.Svg.Forms;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RootTabbedView : Xamarin.Forms.TabbedPage
    {
        SvgCachedImage _logoImage;
        Label _titleLabel;

        public RootTabbedView(bool showSettings = false)
        {
            this.InitializeComponent();
            // Android platform-specific setting; other platforms ignore it.
            this.On<Android>().SetElevation(6);

            _logoImage = new SvgCachedImage()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 50,
                Source = "resource://QuanoLin.Mobile.Images.logo.svg"
            };

            NavigationPage.SetTitleView(this, _logoImage);
            NavigationPage.SetBackButtonTitle(this, "");

            this.CurrentPageChanged += RootTabbedView_CurrentPageChanged;

            DependencyService.Resolve<MessagingManager>().Subscribe(this, "gotohome", (mm) =>
            {
                // Assumes at least one tab exists.
                this.CurrentPage = this.Children[0];
            });

            DependencyService.Resolve<MessagingManager>().Subscribe(this, "logoutRequested", LogoutRequestedHandler);

            if (showSettings)
            {
                // Runs on a pool thread and waits 25 ms so the constructor returns first, then
                // switches to the fifth tab (index 4) on the UI thread; this needs at least five
                // tabs.
                Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(25);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        this.CurrentPage = this.Children[4];
                    });
                });
            }
        }
        void RootTabbedView_CurrentPageChanged(object sender, EventArgs e)
        {
            // The home tab is recognised by its view model type, not by its position.
            if (this.CurrentPage.BindingContext is HomeViewModel)
            {
                NavigationPage.SetTitleView(this, _logoImage);
            }
            else
            {
                // A single label is created lazily and reused for every non-home tab; later only
                // its Text changes, so its styling is fixed when it is first built.
                if (_titleLabel == null)
                {
                    _titleLabel = new Label()
                    {
                        Text = this.CurrentPage.Title,
                        TextColor = (Color)Xamarin.Forms.Application.Current.Resources["LightTextColor"],
                        FontSize = Device.RuntimePlatform == Device.iOS ? 18 : 20,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalTextAlignment = Device.RuntimePlatform == Device.iOS ? TextAlignment.Center : TextAlignment.Start
                    };
                }

                if (this.CurrentPage.BindingContext is CoverageHomeViewModel)
                {
                    // The coverage tab shows a longer title from its string resources and reloads
                    // the member summary each time it is selected; the cast requires that view
                    // model to sit on a CoverageHomeView.
                    _titleLabel.Text = (this.CurrentPage.BindingContext as CoverageHomeViewModel).StringResources.GetNonPropertyField("titleLong");
                    (this.CurrentPage as CoverageHomeView).ReloadDataForMemberSummary();
                }
                else
                {
                    _titleLabel.Text = this.CurrentPage.Title;
                }
                NavigationPage.SetTitleView(this, _titleLabel);
            }
        }
        void LogoutRequestedHandler(MessagingManager mm)
        {
            Task.Factory.StartNew(async () =>
            {
                // Cleanup is delayed 125 ms and then run on the main thread instead of inside the
                // message callback.
                await Task.Delay(125);
                Device.BeginInvokeOnMainThread(this.Unsubscribe);
            });

        }

        public void Unsubscribe()
        {
            this.CurrentPageChanged -= RootTabbedView_CurrentPageChanged;

            DependencyService.Resolve<MessagingManager>().Unsubscribe(this, "logoutRequested");
            DependencyService.Resolve<MessagingManager>().Unsubscribe(this, "gotohome");

            // Each tab's view model is matched by type, so a tab with another view model type gets
            // only its context cleared.
            foreach (var page in this.Children)
            {
                if (page.BindingContext != null)
                {
                    (page.BindingContext as HomeViewModel)?.UnsubscribeFromMessages();
                    (page.BindingContext as ClaimsHomeViewModel)?.UnsubscribeFromMessages();
                    (page.BindingContext as CoverageHomeViewModel)?.UnsubscribeFromMessages();
                    (page.BindingContext as ResourcesHomeViewModel)?.UnsubscribeFromMessages();
                    (page.BindingContext as SettingsHomeViewModel)?.UnsubscribeFromMessages();

                    if (page.BindingContext is CoverageHomeViewModel)
                    {
                        (page as CoverageHomeView).UnsubscribeFromMessages();
                    }

                    // Dropping the context releases the page's reference to its view model; pages
                    // without a context are skipped.
                    page.BindingContext = null;
                }
            }
        }
    }
}
