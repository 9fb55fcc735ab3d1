// Stands in for ExifLib, which can't be had here: the EXIF orientation of a JPEG, read through
// MetadataExtractor.
using System.IO;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.Jpeg;

namespace ExifLib
{
  public enum ExifOrientation
  {
    TopLeft = 1,
    BottomRight = 3,
    TopRight = 6,
    BottomLeft = 8,
    Undefined = 9
  }

  public class JpegInfo
  {
    public ExifOrientation Orientation { get; set; }
  }

  public static class ExifReader
  {
    // Reads from the stream's position; a photo without the orientation tag gives Undefined.
    public static JpegInfo ReadJpeg(Stream stream, string fileName)
    {
      ExifIfd0Directory exif = JpegMetadataReader.ReadMetadata(stream).OfType<ExifIfd0Directory>().FirstOrDefault();
      int orientation;
      if (exif != null && exif.TryGetInt32(ExifDirectoryBase.TagOrientation, out orientation))
        return new JpegInfo { Orientation = (ExifOrientation)orientation };
      return new JpegInfo { Orientation = ExifOrientation.Undefined };
    }
  }
}
