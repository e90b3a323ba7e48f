/*
 * Declares a page type that adds nothing itself and gets all behaviour from its generic base,
 * which is typed with a resources class and a view model class.
 */
using QuanoLin.Mobile.ViewModels.Settings;
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Controls.Structures;
using SymeFen.Mobile.Core.Utils;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Settings
{
	public class ContactUsViewXaml : PrinelorContentPage<ContactUsViewResources, ContactUsViewModel>
	{

        /// <summary>
        /// The empty body means only the base class's parameterless constructor runs.
        /// </summary>
        public ContactUsViewXaml()
		{
        }
	}
}
