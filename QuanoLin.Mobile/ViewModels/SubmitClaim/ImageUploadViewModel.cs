/*
 * Collects up to six receipt files for a claim, from the camera, the photo library or a document
 * picker, and stores them in SubmitNewClaimState.Receipts as base64 content. Each picked file is
 * copied into a "receipts" folder under the cache directory, and the receipt records that cached
 * path. The upload command reopens itself after each added receipt until the limit is reached or
 * the user cancels. When the list is empty, cancelling pops the page. Three path lists remember
 * the sources already picked so that a duplicate is refused. Deleting a receipt removes its
 * entries from those lists so the same source can be picked again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
	public class ImageUploadViewModel : SubmitClaimViewModel<ImageUploadViewResources>
	{
		private Command _UploadImageTappedCommand;
		private Command<ClaimReceiptItemObservable> _DeleteImageTappedCommand;
		/// <summary>
		/// These hold source paths, not cache paths. ImageFilePaths and ImageAlbumPaths are
		/// appended and removed at the same index, so they stay parallel.
		/// </summary>
		private List<string> DocumentFileNames;
		private List<string> ImageFilePaths;
		private List<string> ImageAlbumPaths;
		private string _AddButtonText = "";
		private readonly int MAX_IMAGES = 6;
		private bool _UploadImageButtonEnabled = true;

		public ImageUploadViewModel()
		{
			NextButtonEnabled = false;
			UpdateAddButtonEnabled();

			// Receipts must already be a list here; ShowUploadReceipts creates it before pushing
			// this page. With no receipts yet, the source picker opens as soon as the page is
			// built.
			if (SubmitNewClaimState.Receipts.Count == 0)
			{
				UploadImageTappedCommand.Execute(null);
			}

			ImageFilePaths = new List<string>();
			ImageAlbumPaths = new List<string>();
			DocumentFileNames = new List<string>();
		}

		protected override Task NextButtonTappedInternal()
		{
			return SubmitClaimNavigation.PushAsync(new Views.SubmitClaim.ClaimReviewView());
		}

		public string AddButtonText
		{
			get { return _AddButtonText; }
			set { SetProperty(ref _AddButtonText, value); }
		}

		public bool UploadImageButtonEnabled
		{
			get { return _UploadImageButtonEnabled; }
			set { SetProperty(ref _UploadImageButtonEnabled, value); }
		}

		public Command UploadImageTappedCommand =>
			_UploadImageTappedCommand ?? (_UploadImageTappedCommand = new Command(async () =>
			{
				TrackUserInteractionEvent(nameof(UploadImageTappedCommand));
				var ret = await DisplayActionSheet(StringResources.GetNonPropertyField("optionsQuestion"), null,
					StringResources.GetNonPropertyField("takePictureText"),
					StringResources.GetNonPropertyField("useExistingPicture"),
					StringResources.GetNonPropertyField("useDocument"));

				// A null or cancel answer adds nothing. If there are still no receipts, the page
				// is popped so the user is not left on an empty upload screen.
				if(ret == null || ret.Equals(StringResources.GetCommonField("cancelButton")))
				{
					if (SubmitNewClaimState.Receipts.Count == 0)
					{
						await SubmitClaimNavigation.PopAsync();
						return;
					}
					else
					{
						return;
					}
				}

				// The result starts as all nulls, so a denied permission or a cancelled pick
				// leaves content null and nothing is added.
				var result = default(ValueTuple<string, string, byte[]>);
				bool deleteImage = true;
			
				if (ret.Equals(StringResources.GetNonPropertyField("takePictureText")))
				{
					if (await InitializeCameraPermissionsAsync())
					{
						result = await TakeReceiptPhoto();
					}
				}
				else if (ret.Equals(StringResources.GetNonPropertyField("useExistingPicture")))
				{
					if (await InitializeStoragePermissionsAsync())
					{
						result = await SelectExistingPhoto();
					}
				}
				else if (ret.Equals(StringResources.GetNonPropertyField("useDocument")))
				{
					if (await InitializeStoragePermissionsAsync())
					{
						result = await SelectExistingDocument();
						// Documents are the user's own files, so only photo sources are deleted
						// after they are copied into the cache.
						deleteImage = false;
					}
				}

				var (content, filePath, bytes) = result;

				if (content != null)
				{
					var cacheDir = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "receipts");

					if (!System.IO.Directory.Exists(cacheDir))
					{
						System.IO.Directory.CreateDirectory(cacheDir);
					}

					// Only the source file name is kept, so a new receipt with the same name as an
					// earlier one overwrites the earlier cached file.
					var receiptPath = System.IO.Path.Combine(cacheDir, System.IO.Path.GetFileName(filePath));

					System.IO.File.WriteAllBytes(receiptPath, bytes);

					if (deleteImage)
					{
						System.IO.File.Delete(filePath);
					}
					var item = new ClaimReceiptItemObservable(
						new ClaimReceiptItem
						{
							Content = content,
							ContentType = GetContentType(receiptPath),
							FileExtension = GetFileExtension(receiptPath),
							FileLength = bytes.Length,
							FileName = receiptPath
						});


					SubmitNewClaimState.Receipts.Add(item);

					ImageAddedCallback?.Invoke(SubmitNewClaimState.Receipts.Last());
					UpdateAddButtonEnabled();

					// Chains the picker: example, after the 6th receipt the count equals
					// MAX_IMAGES, so the picker does not reopen and the add button is disabled.
					if (SubmitNewClaimState.Receipts.Count < MAX_IMAGES)
					{
						UploadImageTappedCommand.Execute(null);
					}
				}
			}));

		public Command DeleteImageTappedCommand =>
			_DeleteImageTappedCommand ?? (_DeleteImageTappedCommand = new Command<ClaimReceiptItemObservable>(
				async item =>
				{
					TrackUserInteractionEvent(nameof(DeleteImageTappedCommand));
					if (item != null)
					{
						if (await DisplayYesNo(StringResources.GetErrorMessage("confirmationTitle"),
							StringResources.GetErrorMessage("deleteConfirmation")))
						{
							SubmitNewClaimState.Receipts.Remove(item);
							DeleteImageHelper(item.Item.FileName);
							ImageRemovedCallback?.Invoke(item);
							UpdateAddButtonEnabled();

							// Removing the last receipt reopens the picker. If the user then
							// cancels, the page pops because the list is empty.
							if(SubmitNewClaimState.Receipts.Count == 0)
							{
								UploadImageTappedCommand.Execute(null);
							}
						}
					}
				}));

		/// <summary>
		/// Matches by file name only, because a receipt's FileName is its cache path while the
		/// tracked entries are source paths, and the cache copy keeps the source file name. Camera
		/// photos are never tracked, so deleting one matches nothing here.
		/// </summary>
		private void DeleteImageHelper(string filePath)
		{

			for(int i = 0; i < ImageFilePaths.Count; i++)
			{
				if (System.IO.Path.GetFileName(ImageFilePaths[i]) == System.IO.Path.GetFileName(filePath))
				{
					ImageFilePaths.RemoveAt(i);
					ImageAlbumPaths.RemoveAt(i);
				}
			}

			DocumentFileNames.RemoveAll(p => System.IO.Path.GetFileName(p) == System.IO.Path.GetFileName(filePath));
		}

		public Action<ClaimReceiptItemObservable> ImageAddedCallback { get; internal set; }
		public Action<ClaimReceiptItemObservable> ImageRemovedCallback { get; internal set; }

		/// <summary>
		/// The add button is disabled only when the count equals MAX_IMAGES exactly. Next and the
		/// button label both follow whether any receipt exists.
		/// </summary>
		private void UpdateAddButtonEnabled()
		{
			if (SubmitNewClaimState.Receipts.Count == MAX_IMAGES)
			{
				UploadImageButtonEnabled = false;
			}
			else
			{
				UploadImageButtonEnabled = true;
			}
			
			NextButtonEnabled = SubmitNewClaimState.Receipts.Count > 0;

			if (SubmitNewClaimState.Receipts.Count > 0)
			{
				NextButtonEnabled = true;
				AddButtonText = StringResources.UploadButtonText2;
			}
			else
			{
				NextButtonEnabled =false;
				AddButtonText = StringResources.UploadButtonText;
			}
		}

		private async Task<ValueTuple<string, string, byte[]>> SelectExistingDocument()
		{
			string[] contentTypes = null;

			// Android gets a MIME filter for images and common document types; other platforms
			// pass null to the picker.
			if(Device.RuntimePlatform == "Android")
			{
				contentTypes = new[] { "image/*",
									   "text/plain",
									   "application/pdf",
									   "application/msword",
									   "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
									   "application/rtf",
				                        "text/csv" };
			}
			else
			{
				contentTypes = null;
			}

			var item = await Plugin.FilePicker.CrossFilePicker.Current.PickFile(contentTypes);
			if (item == null)
			{
				return (null, null, null);
			}

			// Duplicates are detected by full source path, and only against documents picked on
			// this page instance.
			if (DocumentFileNames.Contains(item.FilePath))
			{
				await DisplayAlert(StringResources.GetNonPropertyField("duplicateImageTitle"), StringResources.GetNonPropertyField("duplicateImageMessage"));
				return (null, null, null);
			}

			using (item)
			{
				DocumentFileNames.Add(item?.FilePath);
				var bytes = item.DataArray;
				// The second value is the picked file's name rather than its path, so the upload
				// command stores the copy under that name.
				return (Convert.ToBase64String(bytes), item?.FileName, bytes);
			}
		}

		private async Task<ValueTuple<string, string, byte[]>> SelectExistingPhoto()
		{
			await Plugin.Media.CrossMedia.Current.Initialize();

			if (!Plugin.Media.CrossMedia.Current.IsPickPhotoSupported)
			{
				await DisplayAlert("Error", "Cannot select photo");
				return (null, null, null);
			}

			var file = await Plugin.Media.CrossMedia.Current
				.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions {RotateImage = false,
					PhotoSize = Plugin.Media.Abstractions.PhotoSize.Large, CompressionQuality = 50 });
	

			if (file == null)
			{
				return (null, null, null);
			}

			// A photo counts as a duplicate if either its path or its album path was picked
			// before. Both are recorded together, which keeps the two lists aligned.
			if (ImageFilePaths.Contains(file.Path) || ImageAlbumPaths.Contains(file.AlbumPath))
			{
				await DisplayAlert(StringResources.GetNonPropertyField("duplicateImageTitle"), StringResources.GetNonPropertyField("duplicateImageMessage"));
				return (null, null, null);
			}

			using (file)
			{
				ImageFilePaths.Add(file.Path);
				ImageAlbumPaths.Add(file.AlbumPath);

				using(var stream = file?.GetStreamWithImageRotatedForExternalStorage())
				{
					var (base64, bytes) = StreamToBase64(stream);
					return (base64, file.Path, bytes);
				}
			}
		}

		private async Task<(string, string, byte[])> TakeReceiptPhoto()
		{
			// Each capture gets a new 32-hex-digit name, so camera photos never collide with each
			// other and are not checked for duplicates.
			var fileName = Guid.NewGuid().ToString("N") + ".jpeg";

			await Plugin.Media.CrossMedia.Current.Initialize();

			if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable ||
				!Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
            {
				await DisplayAlert("No Camera", ":( No camera available.");
				return (null, null, null);
			}

			var file = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
			{
				Directory = "receipts",
				Name = fileName,
				PhotoSize = Plugin.Media.Abstractions.PhotoSize.Large,
				CompressionQuality = 50,
				AllowCropping = false
			});

			if (file == null)
			{
				return (null, null, null);
			}

			using (file)
			{
				using (var stream = file?.GetStreamWithImageRotatedForExternalStorage())
				{
					var (base64, bytes) = StreamToBase64(stream);
					return (base64, file?.Path, bytes);
				}
			}
		}

		/// <summary>
		/// Sizes the buffer from stream.Length, so the stream must report its length. The same
		/// bytes are returned both raw and as base64.
		/// </summary>
		private (string, byte[]) StreamToBase64(System.IO.Stream stream)
		{
			byte[] bytes = new byte[stream.Length];
			stream.Read(bytes, 0, bytes.Length);
			return (Convert.ToBase64String(bytes), bytes);
		}

		/// <summary>
		/// Matching ignores case. For png, gif and bmp the extension is placed into the type as it
		/// is written, so "png" gives "image/png". Any extension not listed maps to
		/// application/octet-stream.
		/// </summary>
		private string GetContentType(string filePath)
		{
			var ext = GetFileExtension(filePath);

			switch(ext.ToLower())
			{
				case "jpeg":
				case "jpg":
					return "image/jpeg";
				case "png":
				case "gif":
				case "bmp":
					return $"image/{ext}";
				case "pdf":
					return "application/pdf";
				case "doc":
					return "application/msword";
				case "docx":
					return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
				case "rtf":
					return "application/rtf";
				case "csv":
					return "text/csv";
				case "txt":
					return "text/plain";
			}

			return "application/octet-stream";
		}

		private string GetFileExtension(string filePath)
		{
			// Example: "receipt.jpeg" gives "jpeg", and a path with no extension gives an empty
			// string.
			return System.IO.Path.GetExtension(filePath).Replace(".", "");
		}
	}
}
