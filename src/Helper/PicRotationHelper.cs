/*
 * Produces a JPEG copy of a photo turned upright according to its EXIF orientation. GetRotation
 * reads the orientation tag and maps it to a clockwise angle. The RotateStream overloads chain
 * down to the four-argument version, which decodes the image and copies its pixels into a bitmap
 * whose dimensions are swapped or kept. It then re-encodes the result at quality 100 into the
 * caller's stream or a new MemoryStream. The returned stream is rewound to position 0 so it can be
 * read straight away.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using ExifLib;

namespace PhotoRotationDemo.Helper
{
    public class PicRotationHelper
    {
        /// <summary>
        /// 获取图片旋转角度
        /// </summary>
        public static double GetRotation(Stream stream)
        {
            // Reads EXIF data from the stream's current position; any orientation other than
            // TopRight, BottomRight and BottomLeft yields 0.
            JpegInfo jpgInfo = ExifReader.ReadJpeg(stream, "");

            double rotation = 0;
            switch (jpgInfo.Orientation)
            {
                case ExifOrientation.TopLeft:
                case ExifOrientation.Undefined:
                    rotation = 0;
                    break;
                case ExifOrientation.TopRight:
                    rotation = 90;
                    break;
                case ExifOrientation.BottomRight:
                    rotation = 180;
                    break;
                case ExifOrientation.BottomLeft:
                    rotation = 270;
                    break;
                default:
                    rotation = 0;
                    break;
            }

            return rotation;
        }

        /// <summary>
        /// 处理图片的方向，使其与Phone设备显示方向一致。
        /// </summary>
        /// <param name="stream">图片流</param>
        /// <returns>处理后的图片流</returns>
        public static Stream RotateStream(Stream stream)
        {
            return RotateStream(stream, null);
        }

        /// <summary>
        /// 调整图片流为正确的方向
        /// </summary>
        /// <param name="sourceStream">需要调整方向的图片流</param>
        /// <param name="saveStream">处理后图片流需要保存的位置，如果该参数为空则，函数将创建一个MemoryStream然后返回</param>
        /// <returns>调整方向后的图片流</returns>
        public static Stream RotateStream(Stream sourceStream, Stream saveStream)
        {
            return RotateStream(sourceStream, saveStream, 0, 0);
        }

        /// <summary>
        /// 调整大小和保存
        /// </summary>
        /// <param name="sourceStream">需要调整方向的图片流</param>
        /// <param name="saveStream">处理后图片流需要保存的位置，如果该参数为空则，函数将创建一个MemoryStream然后返回</param>
        /// <param name="width">图片宽度，如果为0则使用默认图片宽度</param>
        /// <param name="height">图片高度，如果为0则使用默认图片高度</param>
        public static Stream RotateStream(Stream sourceStream, Stream saveStream, int width, int height)
        {
            // Rewound so the EXIF reader starts at the file header, even if the caller has already
            // read from the stream.
            sourceStream.Position = 0;
            if (saveStream == null)
            {
                saveStream = new MemoryStream();
            }

            int rotation = (int)GetRotation(sourceStream);

            if (rotation % 90 != 0 || rotation < 0)
                throw new ArgumentException();

            BitmapImage srcBmp = new BitmapImage();
            srcBmp.SetSource(sourceStream);

            WriteableBitmap sourceImage = new WriteableBitmap(srcBmp);
          
                // An upright image is only re-encoded; a positive width and height set the output
                // size, otherwise the image's own pixel size is kept.
                if (rotation == 0 || rotation % 360 == 0)
                {
                    if (height > 0 && width > 0)
                    {
                        sourceImage.SaveJpeg(saveStream, width, height, 0, 100);
                    }
                    else
                    {
                        sourceImage.SaveJpeg(saveStream, sourceImage.PixelWidth, sourceImage.PixelHeight, 0, 100);
                    }

                    saveStream.Position = 0;
                    return saveStream;
                }

            WriteableBitmap newImage = null;
            // Quarter turns swap the dimensions, so a 4x3 source yields a 3x4 target.
            if (rotation % 180 == 0)
            {
                newImage = new WriteableBitmap(sourceImage.PixelWidth, sourceImage.PixelHeight);
            }
            else
            {
                newImage = new WriteableBitmap(sourceImage.PixelHeight, sourceImage.PixelWidth);
            }


            for (int x = 0; x < sourceImage.PixelWidth; x++)
            {
                for (int y = 0; y < sourceImage.PixelHeight; y++)
                {
                    // Each source pixel (x, y) is written to its rotated place in the row-major
                    // Pixels array. For 90 it lands at column H-1-y, row x; with a 4x3 source,
                    // (0,0) goes to index 2, the top-right corner of the 3-wide target. For 270 it
                    // lands at column y, row W-1-x. For 180 both axes are mirrored, and the source
                    // width can serve as the stride because the target has the same width.
                    switch (rotation % 360)
                    {
                        case 90:
                            newImage.Pixels[sourceImage.PixelHeight - y - 1 + x * newImage.PixelWidth] = sourceImage.Pixels[x + y * sourceImage.PixelWidth];
                            break;
                        case 180:
                            newImage.Pixels[sourceImage.PixelWidth - x - 1 + (sourceImage.PixelHeight - y - 1) * sourceImage.PixelWidth] = sourceImage.Pixels[x + y * sourceImage.PixelWidth];
                            break;
                        case 270:
                            newImage.Pixels[y + (sourceImage.PixelWidth - x - 1) * newImage.PixelWidth] = sourceImage.Pixels[x + y * sourceImage.PixelWidth];
                            break;
                    }
                }
            }

            // The requested size is used only when both width and height are positive; otherwise
            // the rotated bitmap's own dimensions are written.
            if (width > 0 && height > 0)
            {
                newImage.SaveJpeg(saveStream, width, height, 0, 100);
            }
            else
            {
                newImage.SaveJpeg(saveStream, newImage.PixelWidth, newImage.PixelHeight, 0, 100);
            }
            saveStream.Position = 0;
            return saveStream;
        }
    }
}
