/*
 * Builds a square receipt tile of the given width. Image items show their base64 content decoded
 * into an image, and other items show an SVG thumbnail. An optional delete button sits in the
 * top-right corner and hands this tile's receipt item to the supplied command, so the caller knows
 * which receipt to remove.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using QuanoLin.Mobile.Controls;
using QuanoLin.Mobile.Models;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.SubmitClaim 
{
	public class ReceiptImageView : ContentView
	{
		/// <summary>
		/// Kept so the delete action and outside code can tell which receipt this tile shows.
		/// </summary>
		public readonly ClaimReceiptItemObservable claimReceiptItem;
		public ReceiptImageView(ClaimReceiptItemObservable receiptItem, Command deleteCommand, int width = 130, bool roundedCorners = false) : base()
		{
			claimReceiptItem = receiptItem;
			Grid wrapperGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HeightRequest = width,
				WidthRequest = width
			};

			if (claimReceiptItem.IsImage)
			{
				CachedImage itemImage = new CachedImage
				{
					HeightRequest = width,
					WidthRequest = width,
					Aspect = Aspect.AspectFit
				};

				if(roundedCorners)
				{
					// Rounds all four corners with radius 5. Without roundedCorners the image
					// keeps square corners.
					itemImage.Transformations = new System.Collections.Generic.List<ITransformation>() { new CornersTransformation(5, CornerTransformType.AllRounded) };
				}

				// The stream factory decodes Content each time it runs. Content that is not valid
				// base64 makes Convert throw FormatException.
				itemImage.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(Convert.FromBase64String(claimReceiptItem.Item.Content)));

				wrapperGrid.Children.Add(itemImage);
			}
			else
			{
				wrapperGrid.Children.Add(new SvgImage
				{
					SvgImagePath = claimReceiptItem.ThumbnailImage,
					HeightRequest = width,
					WidthRequest = width,
					Aspect = Aspect.AspectFit
				});
			}

			// With a null command no button is added, so the tile cannot delete anything.
			if (deleteCommand != null)
			{
				wrapperGrid.Children.Add(new SvgIconButton
				{
					SvgImagePath = "resource://QuanoLin.Mobile.Images.deleteImage.svg",
					Command = new Command(() => { deleteCommand.Execute(claimReceiptItem); }),
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Start,
					FillColor = (Color)Application.Current.Resources["PrimaryColor"],
					Margin = new Thickness(0, 5, 5, 0),
					HeightRequest = 28,
					WidthRequest = 28
				});
			}

			Content = wrapperGrid;
		}
	}
}
