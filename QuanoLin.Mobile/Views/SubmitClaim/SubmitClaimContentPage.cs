/*
 * Claim-submission page that wraps its content in a shared claim template, keeps the navigation
 * bar but hides the back arrow, and sends both the toolbar close icon and the hardware back button
 * to view-model commands instead of default navigation.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Converters;
using SymeFen.Mobile.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public class SubmitClaimContentPage<TViewResources, TViewModel> : PrinelorContentPage<TViewResources, TViewModel>
        where TViewResources : SymeFen.Mobile.Core.ViewResources
        where TViewModel : SubmitClaimViewModel<TViewResources>
    {
        public SubmitClaimContentPage()
        {
            ControlTemplate = new SubmitAClaimTemplate();
        }

        protected override void InitializeInternal(bool listenPropertyChanged = false, bool useLightWindowColor = false)
        {
            // Always passes true for useLightWindowColor, ignoring the caller's argument.
            base.InitializeInternal(listenPropertyChanged, true);

            On<iOS>().SetUseSafeArea(true);

            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetBackButtonTitle(this, "");

            // Empty text, so only the close.png icon shows.
            ToolbarItems.Add(new ToolbarItem("", "close.png", () =>
            {
                ViewModel.CancelTappedCommand.Execute(null);
            }));
        }

        protected override bool OnBackButtonPressed()
        {
            ViewModel.BackTappedCommand.Execute(null);
            // Returning true marks the press as handled, so the page is not popped automatically.
            return true;
        }
    }
}
