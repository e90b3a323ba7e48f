/*
 * Closes PrinelorContentPage over PriorAuthViewResources and PriorAuthViewModel as a non-generic
 * page base.
 */
using Xamarin.Forms;
using QuanoLin.Mobile.ViewModels.Resources;
using QuanoLin.Mobile.ViewResources;

namespace QuanoLin.Mobile.Views.Resources
{
    public class PriorAuthViewXaml : PrinelorContentPage<PriorAuthViewResources, PriorAuthViewModel>
    {
    }
}
