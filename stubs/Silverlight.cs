// Stands in for Silverlight, which can't be had here: the application and its XAML loader, the
// elements that the XAML declares, and the bitmaps, decoded through SkiaSharp.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Xml.Linq;
using SkiaSharp;

namespace System.Windows
{
  public class Application
  {
    internal static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

    public Application()
    {
      Current = this;
    }

    public static Application Current { get; private set; }

    public UIElement RootVisual { get; set; }

    public SilverlightHost Host { get; } = new SilverlightHost();

    public IList ApplicationLifetimeObjects { get; } = new List<object>();

#pragma warning disable CS0067 // raised by the phone, which isn't here
    public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
#pragma warning restore CS0067

    public static void LoadComponent(object component, Uri resourceLocator)
    {
      string path = resourceLocator.OriginalString;
      FrameworkElement scope = component as FrameworkElement;
      // Only the part after "component/" is used, and the XAML is read from the component's own
      // assembly whatever assembly the URI names, unlike Silverlight, which resolves the assembly
      // given in the URI.
      XElement xaml = ReadXaml(component.GetType().Assembly, path.Substring(path.IndexOf("component/") + 10));
      Fill(component, xaml, component, scope == null ? new Dictionary<string, object>() : scope.Names);
    }

    // The .xaml files are embedded under the assembly's name and their path; null where none is.
    internal static XElement ReadXaml(Assembly assembly, string path)
    {
      Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + "." + path.Replace('/', '.'));
      return stream == null ? null : XElement.Load(stream);
    }

    // Names the x:Name'd elements, hooks each event attribute to the component's method of that
    // name, and adds the child elements: Owner.Property ones to that property, others to the
    // target's Children or Content. Other attributes are left unset.
    private static void Fill(object target, XElement element, object component, Dictionary<string, object> names)
    {
      foreach (XAttribute attribute in element.Attributes())
      {
        EventInfo handled = target.GetType().GetEvent(attribute.Name.LocalName);
        if (attribute.Name == XamlNamespace + "Name")
          names[attribute.Value] = target;
        else if (handled != null)
          handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, component, attribute.Value));
      }
      foreach (XElement child in element.Elements())
      {
        string[] parts = child.Name.LocalName.Split('.');
        if (parts.Length == 2)
        {
          foreach (XElement item in child.Elements())
            Add(target, parts[1], Create(item, component, names));
        }
        else
        {
          Add(target, target.GetType().GetProperty("Children") != null ? "Children" : "Content", Create(child, component, names));
        }
      }
    }

    // Default-namespace elements are looked up under System.Windows, clr-namespace ones in theirs.
    private static object Create(XElement element, object component, Dictionary<string, object> names)
    {
      string xmlns = element.Name.NamespaceName;
      string clr = xmlns.StartsWith("clr-namespace:") ? xmlns.Substring(14).Split(';')[0] : "System.Windows";
      Type type = typeof(Application).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && t.Namespace.StartsWith(clr));
      object created = Activator.CreateInstance(type);
      Fill(created, element, component, names);
      return created;
    }

    private static void Add(object target, string propertyName, object value)
    {
      PropertyInfo property = target.GetType().GetProperty(propertyName);
      if (property.GetValue(target) is IList list)
        list.Add(value);
      else
        property.SetValue(target, value);
    }
  }

  public class SilverlightHost
  {
    public Settings Settings { get; } = new Settings();
  }

  public class Settings
  {
    /// <summary>
    /// Only stored in this stub, whereas Silverlight draws the frame-rate counters on screen while
    /// it is true.
    /// </summary>
    public bool EnableFrameRateCounter { get; set; }
  }

  public class ApplicationUnhandledExceptionEventArgs : EventArgs
  {
  }

  public class RoutedEventArgs : EventArgs
  {
  }

  public class UIElement
  {
    public Transform RenderTransform { get; set; }
  }

  public class FrameworkElement : UIElement
  {
    internal Dictionary<string, object> Names { get; } = new Dictionary<string, object>();

    /// <summary>
    /// Names are held only by the element a XAML file was loaded into, so FindName on an element
    /// created from that XAML gives null here, unlike Silverlight, which searches the name scope
    /// the element belongs to.
    /// </summary>
    public object FindName(string name)
    {
      object found;
      Names.TryGetValue(name, out found);
      return found;
    }
  }
}

namespace System.Windows.Controls
{
  public class ContentControl : FrameworkElement
  {
    public object Content { get; set; }
  }

  public class UserControl : FrameworkElement
  {
    public UIElement Content { get; set; }
  }

  public class Panel : FrameworkElement
  {
    public List<UIElement> Children { get; } = new List<UIElement>();
  }

  public class Grid : Panel
  {
    public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
  }

  public class RowDefinition
  {
  }

  public class StackPanel : Panel
  {
  }

  public class TextBlock : FrameworkElement
  {
  }

  public class Image : FrameworkElement
  {
    public ImageSource Source { get; set; }
  }

  public class Button : ContentControl
  {
    public event EventHandler<RoutedEventArgs> Click;

    // Stands in for the user's tap on the screen.
    public void Tap()
    {
      Click?.Invoke(this, new RoutedEventArgs());
    }
  }
}

namespace System.Windows.Ink
{
}

namespace System.Windows.Media
{
  public class ImageSource
  {
  }

  public class Transform
  {
  }

  /// <summary>
  /// This stub has no Angle, CenterX or CenterY, unlike Silverlight's RotateTransform, so a turn
  /// cannot be set through it.
  /// </summary>
  public class RotateTransform : Transform
  {
  }
}

namespace System.Windows.Media.Animation
{
}

namespace System.Windows.Media.Imaging
{
  public class BitmapSource : ImageSource
  {
    // Premultiplied ARGB32, row by row.
    internal int[] pixels = new int[0];

    public int PixelWidth { get; protected set; }

    public int PixelHeight { get; protected set; }

    // Decodes from the stream's start, wherever its position is.
    public void SetSource(Stream streamSource)
    {
      streamSource.Position = 0;
      using SKData data = SKData.Create(streamSource);
      using SKCodec codec = SKCodec.Create(data);
      SKImageInfo info = new SKImageInfo(codec.Info.Width, codec.Info.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
      using SKBitmap bitmap = SKBitmap.Decode(codec, info);
      PixelWidth = info.Width;
      PixelHeight = info.Height;
      pixels = new int[info.Width * info.Height];
      Marshal.Copy(bitmap.GetPixels(), pixels, 0, pixels.Length);
    }
  }

  public class BitmapImage : BitmapSource
  {
  }

  public class WriteableBitmap : BitmapSource
  {
    public WriteableBitmap(BitmapSource source)
    {
      PixelWidth = source.PixelWidth;
      PixelHeight = source.PixelHeight;
      pixels = (int[])source.pixels.Clone();
    }

    public WriteableBitmap(int pixelWidth, int pixelHeight)
    {
      PixelWidth = pixelWidth;
      PixelHeight = pixelHeight;
      pixels = new int[pixelWidth * pixelHeight];
    }

    public int[] Pixels
    {
      get { return pixels; }
    }
  }
}

namespace System.Windows.Navigation
{
  public class NavigationEventArgs : EventArgs
  {
  }

  public class NavigationFailedEventArgs : EventArgs
  {
  }
}
