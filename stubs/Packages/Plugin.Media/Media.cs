// Stand-in for Plugin.Media 4.x (CrossMedia, IMedia, MediaFile, options): written from the app's callers;
// the camera and the gallery hand back the files the host queued (Plugin.Media.StandIn.MediaQueue), the gallery a copy in the
// app's cache; none queued: cancelled (null).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;

namespace Plugin.Media.StandIn
{
    public static class MediaQueue
    {
        internal static readonly ConcurrentQueue<string> Files = new ConcurrentQueue<string>();

        public static void Enqueue(string path)
        {
            Files.Enqueue(Path.GetFullPath(path));
        }

        public static void Clear()
        {
            while (Files.TryDequeue(out _))
            {
            }
        }
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new Media();

        private class Media : IMedia
        {
            /// <summary>
            /// Fixed at true, as are the two properties below and Initialize; the real plugin
            /// reports what the device's camera and photo library allow.
            /// </summary>
            public bool IsCameraAvailable => true;

            public bool IsTakePhotoSupported => true;

            public bool IsPickPhotoSupported => true;

            public Task<bool> Initialize() => Task.FromResult(true);

            // The camera stores the photo in the app's storage: <AppDataDirectory>/Pictures/<Directory>/<Name>, made unique.
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default(CancellationToken))
            {
                if (!StandIn.MediaQueue.Files.TryDequeue(out var source))
                {
                    return Task.FromResult<MediaFile>(null);
                }
                var folder = Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, "Pictures", options?.Directory ?? "")).FullName;
                var name = string.IsNullOrEmpty(options?.Name) ? "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + Path.GetExtension(source) : options.Name;
                var path = Path.Combine(folder, name);
                for (var i = 1; File.Exists(path); i++)
                {
                    path = Path.Combine(folder, Path.GetFileNameWithoutExtension(name) + "_" + i + Path.GetExtension(name));
                }
                // The queued file is copied unchanged: PhotoSize and CompressionQuality are
                // ignored, whereas the real plugin resizes and recompresses the photo by them.
                File.Copy(source, path);
                return Task.FromResult(new MediaFile(path, null));
            }

            // The gallery hands the app a copy of the picked photo in the app's cache; AlbumPath is the picked photo.
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default(CancellationToken))
            {
                if (!StandIn.MediaQueue.Files.TryDequeue(out var source))
                {
                    return Task.FromResult<MediaFile>(null);
                }
                var path = Path.Combine(FileSystem.CacheDirectory, Guid.NewGuid().ToString("N") + Path.GetExtension(source));
                // RotateImage, PhotoSize and CompressionQuality are ignored here too; the real
                // plugin applies them to the picked photo.
                File.Copy(source, path);
                return Task.FromResult(new MediaFile(path, source));
            }
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }

        bool IsTakePhotoSupported { get; }

        bool IsPickPhotoSupported { get; }

        Task<bool> Initialize();

        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default(CancellationToken));

        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default(CancellationToken));
    }

    public class MediaFile : IDisposable
    {
        public MediaFile(string path, string albumPath)
        {
            Path = path;
            AlbumPath = albumPath;
        }

        public string Path { get; }

        public string AlbumPath { get; }

        /// <summary>
        /// Opens the stored file as it is; the real method first turns the image upright from its
        /// EXIF orientation.
        /// </summary>
        public Stream GetStreamWithImageRotatedForExternalStorage() => File.OpenRead(Path);

        public void Dispose()
        {
        }
    }

    public enum PhotoSize
    {
        Medium,
        Large
    }

    public class StoreMediaOptions
    {
        public string Directory { get; set; }

        public string Name { get; set; }
    }

    public class StoreCameraMediaOptions : StoreMediaOptions
    {
        public bool AllowCropping { get; set; }

        public int CompressionQuality { get; set; }

        public PhotoSize PhotoSize { get; set; }
    }

    public class PickMediaOptions
    {
        public bool RotateImage { get; set; }

        public int CompressionQuality { get; set; }

        public PhotoSize PhotoSize { get; set; }
    }
}
