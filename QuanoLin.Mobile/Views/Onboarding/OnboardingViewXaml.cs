/*
 * Declares an onboarding page whose generic base pairs its resources and view model.
 */
namespace QuanoLin.Mobile.Views.Onboarding
{
    public class OnboardingViewXaml : PrinelorContentPage<ViewResources.OnboardingViewResources, ViewModels.OnboardingViewModel>
    {
        public OnboardingViewXaml()
        {

        }
    }
}
