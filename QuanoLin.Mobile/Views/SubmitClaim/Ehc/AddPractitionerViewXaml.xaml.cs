/*
 * Declares a page type that passes AddPractitionerViewResources and AddPractitionerViewModel to
 * its generic base page and adds no members of its own.
 */
namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
	using QuanoLin.Mobile.Views;
	using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
	using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
	using SymeFen.Mobile.Core.Ioc;



	public class AddPractitionerViewXaml : PrinelorContentPage<AddPractitionerViewResources, AddPractitionerViewModel>
    {
		/// <summary>
		/// The body is empty, so construction only runs the base page's parameterless constructor.
		/// </summary>
		public AddPractitionerViewXaml ()
		{
		}
    }
}
