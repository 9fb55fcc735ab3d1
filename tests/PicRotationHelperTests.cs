using System.IO;
using System.Windows.Media.Imaging;
using PhotoRotationDemo.Helper;
using Xunit;

namespace PhotoRotationDemo.Tests
{
  public class PicRotationHelperTests
  {
    [Fact]
    public void GetRotationFollowsTheExifOrientation()
    {
      Assert.Equal(0, PicRotationHelper.GetRotation(Photos.Jpeg(1)));
      Assert.Equal(180, PicRotationHelper.GetRotation(Photos.Jpeg(3)));
      Assert.Equal(90, PicRotationHelper.GetRotation(Photos.Jpeg(6)));
      Assert.Equal(270, PicRotationHelper.GetRotation(Photos.Jpeg(8)));
      Assert.Equal(0, PicRotationHelper.GetRotation(Photos.Jpeg(0)));
    }

    // The red top-left quadrant lands where the turn takes the corner; quarter turns swap the sides.
    [Theory]
    [InlineData(6, 32, 64, 31, 0)]
    [InlineData(3, 64, 32, 63, 31)]
    [InlineData(8, 32, 64, 0, 63)]
    public void RotateStreamTurnsThePhotoUpright(int orientation, int width, int height, int redX, int redY)
    {
      BitmapImage upright = new BitmapImage();
      upright.SetSource(PicRotationHelper.RotateStream(Photos.Jpeg(orientation)));

      Assert.Equal(width, upright.PixelWidth);
      Assert.Equal(height, upright.PixelHeight);
      Assert.Equal(Photos.Red, Photos.ColourAt(upright, redX, redY));
    }

    // Unturned and turned photos take different paths; the size given applies after the turn, and
    // both hand back the stream at its start, where the page reads it from.
    [Theory]
    [InlineData(1)]
    [InlineData(6)]
    public void RotateStreamScalesToTheSizeGiven(int orientation)
    {
      Stream rotated = PicRotationHelper.RotateStream(Photos.Jpeg(orientation), null, 20, 10);
      Assert.Equal(0, rotated.Position);

      BitmapImage scaled = new BitmapImage();
      scaled.SetSource(rotated);

      Assert.Equal(20, scaled.PixelWidth);
      Assert.Equal(10, scaled.PixelHeight);
    }

    [Fact]
    public void RotateStreamWritesIntoTheStreamGiven()
    {
      MemoryStream save = new MemoryStream();

      Assert.Same(save, PicRotationHelper.RotateStream(Photos.Jpeg(6), save));
      Assert.NotEqual(0, save.Length);
    }
  }
}
