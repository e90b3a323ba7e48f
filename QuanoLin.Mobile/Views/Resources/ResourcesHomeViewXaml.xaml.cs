/*
 * Declares a page class whose generic base ties it to ResourcesHomeViewResources and
 * ResourcesHomeViewModel, adding no members of its own.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewModels.Resources;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// ReSharper disable once CheckNamespace
namespace QuanoLin.Mobile.Views.Resources
{
	public class ResourcesHomeViewXaml : PrinelorContentPage<ResourcesHomeViewResources, ResourcesHomeViewModel>
	{
		/// <summary>
		/// Only the parameterless base constructor runs implicitly; this constructor adds no setup.
		/// </summary>
		public ResourcesHomeViewXaml()
		{
		}
	}
}
