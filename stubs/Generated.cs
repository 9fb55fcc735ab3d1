// Stands in for App.g.cs and MainPage.g.cs, which the Silverlight build generates from App.xaml and
// MainPage.xaml and which can't be had here.
using System;
using System.Windows;
using System.Windows.Controls;

namespace PhotoRotationDemo
{
  public partial class App
  {
    public void InitializeComponent()
    {
      LoadComponent(this, new Uri("/PhotoRotationDemo;component/App.xaml", UriKind.Relative));
    }
  }

  public partial class MainPage
  {
    internal Image ChosedImage;

    public void InitializeComponent()
    {
      Application.LoadComponent(this, new Uri("/PhotoRotationDemo;component/MainPage.xaml", UriKind.Relative));
      ChosedImage = (Image)FindName("ChosedImage");
    }
  }
}
