/*
 * Sets up the application. It creates the phone frame that hosts pages and holds off showing it
 * until the first navigation completes. It breaks into an attached debugger on navigation failures
 * and on unhandled exceptions.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhotoRotationDemo
{
  public partial class App : Application
  {
    public PhoneApplicationFrame RootFrame { get; private set; }

    private bool phoneApplicationInitialized = false;

    public App()
    {
      // Subscribed before any other setup so that exceptions thrown during InitializeComponent or
      // frame creation also reach the handler.
      UnhandledException += Application_UnhandledException;

      InitializeComponent();

      InitializePhoneApplication();

      if (Debugger.IsAttached)
      {
        Application.Current.Host.Settings.EnableFrameRateCounter = true;
        // Keeps the screen from locking while debugging by turning off idle detection.
        PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
      }
    }


    void Application_Launching(object sender, LaunchingEventArgs e)
    {
    }

    void Application_Activated(object sender, ActivatedEventArgs e)
    {
    }

    void Application_Deactivated(object sender, DeactivatedEventArgs e)
    {
    }

    void Application_Closing(object sender, ClosingEventArgs e)
    {
    }


    void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
    {
      if (Debugger.IsAttached)
      {
        Debugger.Break();
      }
    }

    void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
    {
      if (Debugger.IsAttached)
      {
        Debugger.Break();
      }
    }

    /// <summary>
    /// Runs its body once; the flag stops a second frame from being created and handlers from being
    /// attached twice.
    /// </summary>
    private void InitializePhoneApplication()
    {
      if (phoneApplicationInitialized)
        return;

      RootFrame = new PhoneApplicationFrame();
      RootFrame.Navigated += CompleteInitializePhoneApplication;

      RootFrame.NavigationFailed += RootFrame_NavigationFailed;

      phoneApplicationInitialized = true;
    }


    private void CompleteInitializePhoneApplication(object sender, System.Windows.Navigation.NavigationEventArgs e)
    {
      // The frame becomes the visible root only after its first navigation, and the handler then
      // detaches itself so this runs a single time.
      if (RootVisual != RootFrame)
        RootVisual = RootFrame;

      RootFrame.Navigated -= CompleteInitializePhoneApplication;
    }
  }
}
