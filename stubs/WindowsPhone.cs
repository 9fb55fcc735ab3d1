// Stands in for the Windows Phone SDK, which can't be had here: the frame and the page, the
// application service, the camera (a device: its photo is the JPEG file that CAMERA_PHOTO names)
// and SaveJpeg, encoded through SkiaSharp.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using SkiaSharp;

namespace Microsoft.Phone.Controls
{
  public class PhoneApplicationFrame : ContentControl
  {
    public event EventHandler<NavigationEventArgs> Navigated;

    public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

    // The page is the x:Class of the embedded XAML that the uri names.
    public void Navigate(Uri source)
    {
      XElement xaml = Application.ReadXaml(GetType().Assembly, source.OriginalString.TrimStart('/'));
      if (xaml == null)
      {
        NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
        return;
      }
      Content = Activator.CreateInstance(GetType().Assembly.GetType((string)xaml.Attribute(Application.XamlNamespace + "Class")));
      Navigated?.Invoke(this, new NavigationEventArgs());
    }
  }

  public class PhoneApplicationPage : UserControl
  {
  }
}

namespace Microsoft.Phone.Shell
{
  // The phone raises the lifecycle events; Current is the service that App.xaml declares.
  public class PhoneApplicationService
  {
    public PhoneApplicationService()
    {
      Current = this;
    }

    public static PhoneApplicationService Current { get; private set; }

    public IdleDetectionMode UserIdleDetectionMode { get; set; }

#pragma warning disable CS0067 // raised by the phone, which isn't here
    public event EventHandler<LaunchingEventArgs> Launching;

    public event EventHandler<ActivatedEventArgs> Activated;

    public event EventHandler<DeactivatedEventArgs> Deactivated;

    public event EventHandler<ClosingEventArgs> Closing;
#pragma warning restore CS0067
  }

  public enum IdleDetectionMode
  {
    Enabled,
    Disabled
  }

  public class LaunchingEventArgs : EventArgs
  {
  }

  public class ActivatedEventArgs : EventArgs
  {
  }

  public class DeactivatedEventArgs : EventArgs
  {
  }

  public class ClosingEventArgs : EventArgs
  {
  }
}

namespace Microsoft.Phone.Tasks
{
  public enum TaskResult
  {
    None,
    OK,
    Cancel
  }

  public class PhotoResult : EventArgs
  {
    public TaskResult TaskResult { get; set; }

    public Stream ChosenPhoto { get; set; }
  }

  public class CameraCaptureTask
  {
    public event EventHandler<PhotoResult> Completed;

    // The photo taken is the JPEG file that CAMERA_PHOTO names; unset or naming no file, the
    // capture is cancelled.
    public void Show()
    {
      string path = Environment.GetEnvironmentVariable("CAMERA_PHOTO");
      PhotoResult result = new PhotoResult { TaskResult = TaskResult.Cancel };
      if (File.Exists(path))
      {
        result.TaskResult = TaskResult.OK;
        result.ChosenPhoto = new MemoryStream(File.ReadAllBytes(path));
      }
      Completed?.Invoke(this, result);
    }
  }
}

namespace System.Windows.Media.Imaging
{
  public static class Extensions
  {
    // Scales the pixels to targetWidth x targetHeight; orientation is unused.
    public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
    {
      SKImageInfo info = new SKImageInfo(bitmap.PixelWidth, bitmap.PixelHeight, SKColorType.Bgra8888, SKAlphaType.Premul);
      using SKBitmap source = new SKBitmap(info);
      Marshal.Copy(bitmap.Pixels, 0, source.GetPixels(), bitmap.Pixels.Length);
      using SKBitmap scaled = source.Resize(info.WithSize(targetWidth, targetHeight), new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
      scaled.Encode(targetStream, SKEncodedImageFormat.Jpeg, quality);
    }
  }
}
