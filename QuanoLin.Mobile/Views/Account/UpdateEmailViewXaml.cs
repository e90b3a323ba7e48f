/*
 * Page class whose only content is its base type, PrinelorContentPage, given
 * UpdateEmailViewResources and UpdateEmailViewModel as type arguments.
 */
using QuanoLin.Mobile.ViewModels.Account;
using QuanoLin.Mobile.ViewResources.Account;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Account
{
	public class UpdateEmailViewXaml : PrinelorContentPage<UpdateEmailViewResources, UpdateEmailViewModel>
    {
		/// <summary>
		/// The body is empty, so only the implicit parameterless base constructor runs.
		/// </summary>
		public UpdateEmailViewXaml()
        {
		}
	}
}
