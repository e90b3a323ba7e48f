// Stand-in for Plugin.FilePicker (CrossFilePicker, FileData): written from the app's callers; the picker hands back the
// next file the host queued (Plugin.Media.StandIn.MediaQueue, shared with the camera and gallery); none queued: cancelled (null).
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.StandIn;

namespace Plugin.FilePicker
{
    public class FileData : IDisposable
    {
        public string FilePath { get; set; }

        public string FileName => Path.GetFileName(FilePath);

        public byte[] DataArray => File.ReadAllBytes(FilePath);

        public void Dispose()
        {
        }
    }

    public class FilePickerImplementation
    {
        public Task<FileData> PickFile(string[] allowedTypes = null)
        {
            return Task.FromResult(MediaQueue.Files.TryDequeue(out var path) ? new FileData { FilePath = path } : null);
        }
    }

    public static class CrossFilePicker
    {
        public static FilePickerImplementation Current { get; } = new FilePickerImplementation();
    }
}
