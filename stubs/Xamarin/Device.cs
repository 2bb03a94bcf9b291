// Stand-ins for the phone's browser (Xamarin.Essentials' Browser) and camera (Xam.Plugin.Media).
// The camera "sees" the image file named by the setting ZALRETO_CAMERA; with none set it returns no photo, as a cancelled camera does.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode { SystemPreferred, External }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            // Opens no browser, unlike Xamarin.Essentials: it only prints the address, ignores
            // launchMode and completes at once.
            Console.WriteLine("Browser: " + new Uri(uri).OriginalString);
            return Task.CompletedTask;
        }
    }
}

namespace Plugin.Media
{
    public class CrossMedia
    {
        public static CrossMedia Current { get; } = new CrossMedia();

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var picture = Environment.GetEnvironmentVariable("ZALRETO_CAMERA");
            if (string.IsNullOrEmpty(picture))
                return Task.FromResult<MediaFile>(null);
            // DefaultCamera and SaveToAlbum are ignored here.
            var album = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Pictures", options.Directory));
            var photo = new MediaFile { Path = Path.Combine(album.FullName, options.Name + ".jpg") };
            File.Copy(picture, photo.Path, true);
            return Task.FromResult(photo);
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum CameraDevice { Rear, Front }

    public class StoreCameraMediaOptions
    {
        public CameraDevice DefaultCamera { get; set; }
        public string Name { get; set; }
        public string Directory { get; set; }
        public bool SaveToAlbum { get; set; }
    }

    public class MediaFile
    {
        public string Path { get; set; }

        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }
}
