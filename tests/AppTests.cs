using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Xunit;

namespace PhotoRotationDemo.Tests
{
  // Runs the app as the phone does. These tests set CAMERA_PHOTO, so they stay in one class, which
  // xunit runs one test at a time.
  public class AppTests
  {
    private static App Start()
    {
      App app = new App();
      app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
      return app;
    }

    // Taps Camera with the photo file given, or with none, and returns what ChosedImage shows.
    private static BitmapSource TapCamera(MainPage page, string photo)
    {
      Environment.SetEnvironmentVariable("CAMERA_PHOTO", photo);
      ((Button)page.FindName("btnShowCamera")).Tap();
      return (BitmapSource)((Image)page.FindName("ChosedImage")).Source;
    }

    private static string PhotoFile(int orientation)
    {
      string path = Path.GetTempFileName();
      File.WriteAllBytes(path, Photos.Jpeg(orientation).ToArray());
      return path;
    }

    [Fact]
    public void StartShowsMainPage()
    {
      App app = Start();

      Assert.Same(app.RootFrame, app.RootVisual);
      Assert.IsType<MainPage>(app.RootFrame.Content);
    }

    [Fact]
    public void NavigatingToAMissingPageFails()
    {
      App app = new App();
      bool failed = false;
      app.RootFrame.NavigationFailed += (sender, e) => failed = true;

      app.RootFrame.Navigate(new Uri("/Missing.xaml", UriKind.Relative));

      Assert.True(failed);
      Assert.Null(app.RootVisual);
    }

    [Fact]
    public void CameraShowsThePhotoUpright()
    {
      BitmapSource shown = TapCamera((MainPage)Start().RootFrame.Content, PhotoFile(6));

      Assert.Equal(32, shown.PixelWidth);
      Assert.Equal(64, shown.PixelHeight);
      Assert.Equal(Photos.Red, Photos.ColourAt(shown, 31, 0));
    }

    [Fact]
    public void CancelledCaptureLeavesTheImage()
    {
      MainPage page = (MainPage)Start().RootFrame.Content;
      BitmapSource taken = TapCamera(page, PhotoFile(1));

      Assert.NotNull(taken);
      Assert.Same(taken, TapCamera(page, null));
    }
  }
}
