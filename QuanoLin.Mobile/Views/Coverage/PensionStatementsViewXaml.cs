/*
 * Closes PrinelorContentPage over the pension statements resources and view model, as
 * PensionStatementsView's base.
 */
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.ViewResources;

namespace QuanoLin.Mobile.Views.Coverage
{
	public class PensionStatementsViewXaml : PrinelorContentPage<PensionStatementsViewResources, PensionStatementsViewModel> {}
}
