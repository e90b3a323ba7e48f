/*
 * Picks a row template for each claim in a list: items with IsPending false get ClaimListTemplate,
 * and the rest get ClaimListPendingTemplate. Both templates are plain properties set before use.
 */
namespace QuanoLin.Mobile.Views.Claims.Controls
{
    public class ClaimListItemDataTemplateSelector : Xamarin.Forms.DataTemplateSelector
    {
        #region Properties
        public Xamarin.Forms.DataTemplate ClaimListTemplate { get; set; }

        public Xamarin.Forms.DataTemplate ClaimListPendingTemplate { get; set; }

        protected override Xamarin.Forms.DataTemplate OnSelectTemplate(object item, Xamarin.Forms.BindableObject container)
        {
            // Every item must be a ClaimItemObservable, because any other type makes this cast
            // throw.
            if (((QuanoLin.Mobile.Models.ClaimItemObservable)item).IsPending == false)
                return ClaimListTemplate;
            else
                return ClaimListPendingTemplate;
        }
        #endregion
    }
}
