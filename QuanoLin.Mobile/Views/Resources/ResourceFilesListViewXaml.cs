/*
 * Closes PrinelorContentPage over the file-list resources and view model, so ResourceFilesListView
 * inherits a non-generic base.
 */
using Xamarin.Forms;

using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.ViewModels.Resources;

namespace QuanoLin.Mobile.Views.Resources
{
    public class ResourceFilesListViewXaml : PrinelorContentPage<ResourceFilesListViewResources, ResourceFilesListViewModel>
    {
    }
}
