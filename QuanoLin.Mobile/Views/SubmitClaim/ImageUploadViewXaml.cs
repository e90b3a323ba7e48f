/*
 * Base type for the receipt image upload page; it ties the submit-claim page to the image upload
 * resources and view model.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public class ImageUploadViewXaml : SubmitClaimContentPage<ImageUploadViewResources, ImageUploadViewModel>
    {
        public ImageUploadViewXaml()
        {
        }
    }
}
