/*
 * Shows the member-responsibilities terms in a web control in the page's XAML grid. The page
 * passes the caller's agree and close actions to its view model and adds a close button to the
 * toolbar. It also shows the view model's title as a bold label in the navigation bar. The
 * hardware back button goes to the view model's cancel command.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using QuanoLin.Mobile.ViewModels.SubmitClaim;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public partial class MemberResponsibilitiesView : MemberResponsibilitiesViewXaml
    {
        public MemberResponsibilitiesView(Action agreeCallback, Action closeCallback)
        {
            InitializeComponent();
            InitializeInternal(false, false);
            On<iOS>().SetUseSafeArea(true);
            
            // This must run after InitializeComponent, because it adds the web control to the Grid
            // that the XAML builds as Content.
            CreateHtmlControl();

            ViewModel.AgreeCallback = agreeCallback;
            ViewModel.CancelCallback = closeCallback;

            // The toolbar close button calls closeCallback directly instead of going through the
            // view model's cancel command.
            ToolbarItems.Add(new ToolbarItem("", "close.png", closeCallback, ToolbarItemOrder.Primary));

            Xamarin.Forms.NavigationPage.SetTitleView(this, new Label
            {
                Text = ViewModel.Title,
                TextColor = (Color)Xamarin.Forms.Application.Current.Resources["LightTextColor"],
                FontSize = Device.RuntimePlatform == Device.iOS ? 18 : 20,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start
            });
        }

        protected override bool OnBackButtonPressed()
        {
            ViewModel.CancelTappedCommand.Execute(null);
            // Returning true stops the default back navigation, so closing is left to the cancel
            // command.
            return true;
        }

        void CreateHtmlControl()
        {
            Account.Controls.TermsControl webview = new Account.Controls.TermsControl
            {
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            webview.SetWebViewContent(ViewModel.TermsContent);
            // The control goes in row 1 of the XAML grid; if Content is not a Grid, the cast
            // yields null and Add throws.
            Grid.SetRow(webview, 1);
            (Content as Grid).Children.Add(webview);
        }
    }
}
