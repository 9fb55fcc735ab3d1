using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using PhotoRotationDemo;

// Does the phone's part: starts the app, opens its first page and taps Camera. The JPEG file that
// the first argument names stands in for the screen.
public class Program
{
  public static void Main(string[] args)
  {
    App app = new App();
    app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
    MainPage page = (MainPage)app.RootFrame.Content;
    ((Button)page.FindName("btnShowCamera")).Tap();

    BitmapSource shown = (BitmapSource)((Image)page.FindName("ChosedImage")).Source;
    if (shown == null)
    {
      Console.WriteLine("No photo was taken.");
      return;
    }
    using (FileStream screen = File.Create(args[0]))
    {
      new WriteableBitmap(shown).SaveJpeg(screen, shown.PixelWidth, shown.PixelHeight, 0, 100);
    }
    Console.WriteLine(shown.PixelWidth + "x" + shown.PixelHeight);
  }
}
