/*
 * Supplies a PrinelorContentPage base typed with HcsaConfirmationLinesViewResources and
 * HcsaConfirmationLinesViewModel, with only an empty constructor.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.ClaimConfirmation;
using QuanoLin.Mobile.ViewResources.SubmitClaim;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation
{
    public class HcsaConfirmationLinesViewXaml : PrinelorContentPage<HcsaConfirmationLinesViewResources, HcsaConfirmationLinesViewModel>
    {
        public HcsaConfirmationLinesViewXaml()
        {
        }
    }
}
