/*
 * Wraps a claim receipt attachment and picks its thumbnail once, at construction. Image files show
 * themselves by file name, and other files show a bundled icon chosen by extension. Extensions are
 * compared in lower case and without a leading dot.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class ClaimReceiptItemObservable : ObservableObject
    {
        public ClaimReceiptItemObservable(ClaimReceiptItem item)
        {
            Item = item;
            DetermineThumbnail(item);
        }

        public ClaimReceiptItem Item { get; }

        public bool IsImage
        {
            get
            {
                // FileExtension must be non-null. For example, "JPG" becomes "jpg" and counts as
                // an image, while ".jpg" would not match.
                var ext = Item.FileExtension.ToLower();
                switch (ext)
                {
                    case "png":
                    case "jpeg":
                    case "jpg":
                    case "gif":
                    case "bmp":
                        return true;
                    default:
                        return false;
                }
            }
        }

        public string ThumbnailImage { get; internal set; }

        private void DetermineThumbnail(ClaimReceiptItem item)
        {
            if (IsImage)
            {
                // For picture files, the file name itself is the image source.
                ThumbnailImage = item.FileName;
            }
            else
            {
                string ext = Item.FileExtension.ToLower();
                switch (ext)
                {
                    case "doc":
                    case "docx":
                        ThumbnailImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.fileTypes.docx.svg";
                        break;
                    case "xls":
                    case "xlsx":
                        ThumbnailImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.fileTypes.xlsx.svg";
                        break;
                    case "pdf":
                        ThumbnailImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.fileTypes.pdf.svg";
                        break;
                    default:
                        // Any extension not listed above, including an empty one, gets the blank
                        // icon.
                        ThumbnailImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.fileTypes.blank.svg";
                        break;
                }
            }
        }
    }
}
