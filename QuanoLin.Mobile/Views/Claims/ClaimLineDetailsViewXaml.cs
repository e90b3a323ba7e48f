/*
 * Declares a page with no members of its own, so all of its behavior is inherited from the generic
 * base.
 */
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewResources;

namespace QuanoLin.Mobile.Views.Claims
{
    public class ClaimLineDetailsViewXaml : PrinelorContentPage<ClaimLineDetailsViewResources, ClaimLineDetailsViewModel> { }
}
