/*
 * Code-behind for a coverage page that reloads the member summary's profile image each time the
 * page appears and lets callers switch the header to the HCSA or pension tab, refresh banking
 * data, and detach the section view models from messaging.
 */
using QuanoLin.Mobile.Triggers;
using QuanoLin.Mobile.ViewModels.Claims;
using QuanoLin.Mobile.ViewModels.Coverage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoverageHomeView : CoverageHomeViewXaml
    {
        public CoverageHomeView()
        {
            // Builds the XAML tree, creating the named elements such as MemberSummary,
            // headerButtons, hcsa, benefits and pension that the other methods reach.
            InitializeComponent();
            InitializeInternal(false, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            MemberSummary.BindingContext.As<MemberSummaryViewModel>().LoadProfileImage();
        }

        internal void SelectHcsaTab()
        {
            headerButtons.SetHcsaSelected();
        }
        internal void SelectPensionTab()
        {
            headerButtons.SetPensionSelected();
        }

        internal void ReloadDataForMemberSummary()
        {
            MemberSummary.BindingContext.As<MemberSummaryViewModel>()?.SetupBanking();
        }

        internal void UnsubscribeFromMessages()
        {
            MemberSummary.BindingContext.As<MemberSummaryViewModel>()?.UnsubscribeFromMessages();
            hcsa.BindingContext.As<HCSAViewModel>()?.UnsubscribeFromMessages();
            benefits.BindingContext.As<BenefitsViewModel>()?.UnsubscribeFromMessages();
            pension.BindingContext.As<PensionViewModel>()?.UnsubscribeFromMessages();

            // The view models are reached only through these binding contexts, so they are
            // unsubscribed above before the contexts are cleared.
            MemberSummary.BindingContext = null;
            hcsa.BindingContext = null;
            benefits.BindingContext = null;
        }
    }
}
