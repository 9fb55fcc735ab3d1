using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace PhotoRotationDemo.Tests
{
  // Test photos, made through the project's own SaveJpeg.
  internal static class Photos
  {
    public const int Red = unchecked((int)0xFFFF0000);
    private static readonly int[] Colours = { Red, unchecked((int)0xFF00FF00), unchecked((int)0xFF0000FF), -1 };

    // A 64x32 JPEG whose quadrants are red, green, blue and white from the top left, tagged with
    // the EXIF orientation given, or untagged where it is 0.
    public static MemoryStream Jpeg(int orientation)
    {
      WriteableBitmap bitmap = new WriteableBitmap(64, 32);
      for (int i = 0; i < bitmap.Pixels.Length; i++)
        bitmap.Pixels[i] = Colours[i % 64 / 32 + i / 64 / 16 * 2];
      MemoryStream jpeg = new MemoryStream();
      bitmap.SaveJpeg(jpeg, 64, 32, 0, 100);
      byte[] bytes = jpeg.ToArray();
      byte[] exif =
      {
        0xFF, 0xE1, 0, 34, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0,
        (byte)'M', (byte)'M', 0, 42, 0, 0, 0, 8,
        0, 1, 0x01, 0x12, 0, 3, 0, 0, 0, 1, 0, (byte)orientation, 0, 0,
        0, 0, 0, 0
      };
      return new MemoryStream(orientation == 0 ? bytes : bytes.Take(2).Concat(exif).Concat(bytes.Skip(2)).ToArray());
    }

    // The quadrant colour nearest the pixel, as JPEG shifts colours a little.
    public static int ColourAt(BitmapSource bitmap, int x, int y)
    {
      int pixel = new WriteableBitmap(bitmap).Pixels[x + y * bitmap.PixelWidth];
      return Colours.OrderBy(c => Enumerable.Range(0, 3).Sum(i => Math.Abs((c >> 8 * i & 255) - (pixel >> 8 * i & 255)))).First();
    }
  }
}
