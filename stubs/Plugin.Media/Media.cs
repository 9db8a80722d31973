// Stand-in for Xam.Plugin.Media (not served on NuGet): the phone camera. The picture taken is
// the file that the environment variable IXTETIA_CAMERA_PHOTO names; with none, the camera is
// cancelled.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static Camera Current { get; } = new Camera();
    }

    public class Camera
    {
        /// <summary>The photo taken, or null where the camera was cancelled.</summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var path = Environment.GetEnvironmentVariable("IXTETIA_CAMERA_PHOTO");
            return Task.FromResult(string.IsNullOrEmpty(path) ? null : new MediaFile(path));
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum CameraDevice { Front }

    public class StoreCameraMediaOptions
    {
        public CameraDevice DefaultCamera { get; set; }
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool SaveToAlbum { get; set; }
        public int CompressionQuality { get; set; }
    }

    public class MediaFile
    {
        readonly string path;

        public MediaFile(string path)
        {
            this.path = path;
        }

        public Stream GetStream() => File.OpenRead(path);
    }
}
