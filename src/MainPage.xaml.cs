/*
 * Lets the user take a photo with the phone camera and shows it on the page after
 * PicRotationHelper turns it upright.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using PhotoRotationDemo.Helper;

namespace PhotoRotationDemo
{
  public partial class MainPage : PhoneApplicationPage
  {
    private CameraCaptureTask camera = null;
    public MainPage()
    {
      InitializeComponent();
      camera = new CameraCaptureTask();
      camera.Completed += new EventHandler<PhotoResult>(camera_Completed);
    }

    void camera_Completed(object sender, PhotoResult e)
    {
      // Cancelled or failed captures leave the current image unchanged.
      if (e.TaskResult == TaskResult.OK)
      {
        BitmapImage bmp = new BitmapImage();
        //切换刚拿到的照片
        using (Stream photo = e.ChosenPhoto)
        using (Stream stream = PicRotationHelper.RotateStream(photo))
        {
          // The camera stream and the rotated MemoryStream are both disposed when the block ends,
          // right after the bitmap is given its source.
          bmp.SetSource(stream);
        }
        ChosedImage.Source = bmp;
      }
    }
    private void btnShowCamera_Click(object sender, RoutedEventArgs e)
    {
      camera.Show();
    }
  }
}
