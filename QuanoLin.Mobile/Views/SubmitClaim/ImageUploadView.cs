/*
 * Shows the claim's receipt images in a grid. It first builds a ReceiptImageView for each receipt
 * already in the shared claim state. After that it keeps the grid in step through callbacks the
 * view model invokes when an image is added or removed. Tiles fill three columns per row over two
 * rows, and GetNextColumn maps a 1-based position to its column.
 */
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageUploadView : ImageUploadViewXaml
    {
        public ImageUploadView()
        {
            InitializeComponent();
            InitializeInternal();
            // The row is chosen from the receipt count at the moment the callback runs: a count
            // below 4 goes in row 0, otherwise row 1.
            ViewModel.ImageAddedCallback = (image) => 
            {
                var receiptImageView = new ReceiptImageView(image, ViewModel.DeleteImageTappedCommand, 140);
                Grid.SetRow(receiptImageView, ViewModel.SubmitNewClaimState.Receipts.Count < 4 ? 0 : 1);
                Grid.SetColumn(receiptImageView, GetNextColumn(ViewModel.SubmitNewClaimState.Receipts.Count));
                container.Children.Add(receiptImageView);
            };

            ViewModel.ImageRemovedCallback = (image) =>
            {
                var view = container.Children.FirstOrDefault(t => (t as ReceiptImageView).claimReceiptItem == image);
                if (view != null)
                {
                    container.Children.Remove(view);
                    // After a removal, every remaining tile is re-placed by its index so that gaps
                    // close; for example, index 4 becomes position 5, which is row 1, column 1.
                    for(var i = 0; i < container.Children.Count; i++)
                    {
                        Grid.SetRow(container.Children[i], i < 3 ? 0 : 1);
                        Grid.SetColumn(container.Children[i], GetNextColumn(i + 1));
                    }
                }
            };

            foreach (var item in ViewModel.SubmitNewClaimState.Receipts)
            {
                var receiptImageView = new ReceiptImageView(item, ViewModel.DeleteImageTappedCommand, 140);
                // The position is the child count plus one, so the first receipt lands in row 0,
                // column 0.
                Grid.SetRow(receiptImageView, container.Children.Count + 1 < 4 ? 0 : 1);
                Grid.SetColumn(receiptImageView, GetNextColumn(container.Children.Count + 1));
                container.Children.Add(receiptImageView);
            }
        }

        private int GetNextColumn(int count)
        {
            switch(count)
            {
                case 1:
                case 4:
                case 7:
                    return 0;
                case 2:
                case 5:
                case 8:
                    return 1;
                case 3:
                case 6:
                case 9:
                    return 2;
                default:
                    // Positions outside 1 to 9, including 0, throw, so placing a tenth tile fails.
                    throw new Exception("too many items");
            }
        }
    }
}
