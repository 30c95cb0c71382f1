namespace Shell
{
  using Microsoft.WindowsCE.Forms;
  using System;
  using System.Windows.Forms;

  internal partial class RefreshClock
  {
    private static DateTime lastTime;
    private static DateTime previousTime;
    private static Timer timer;

    public RefreshClock()
    {
    }

    static RefreshClock()
    {
      DateTime now = CurrentTime;
      lastTime = now;
      previousTime = now;
      timer = new Timer();
      // The first tick comes almost at once after the first read; OnTick then sets the real
      // interval.
      timer.Interval = 1;
      timer.Tick += new EventHandler(OnTick);
    }

    private static DateTime CurrentTime
    {
      get { return DateTime.Now; }
    }

    // reading the time starts the clock
    internal static DateTime Time
    {
      get
      {
        // Enabling a timer that is already running changes nothing.
        timer.Enabled = true;
        return lastTime;
      }
    }

    // the clock moves on each step of the Clock page, unless it stands still there
    private static void OnTick(object sender, EventArgs e)
    {
      // The interval is one second until the desktop and its taskbar exist, then the Clock page's
      // step in seconds.
      timer.Interval = 1000;
      if (AppSettings.Store.Desktop != null && AppSettings.Store.Desktop.Taskbar != null)
      {
        ClockStep clock = AppSettings.Store.Settings.Clock;
        timer.Interval = clock.Step * 1000;
        // A stopped clock keeps its last time, while the timer goes on ticking at the step.
        if (!clock.IsRunning)
        {
          return;
        }
        // previousTime keeps the reading before the new one.
        previousTime = lastTime;
        lastTime = CurrentTime;
        AppSettings.Store.Desktop.Taskbar.Invalidate();
      }
    }
  }
}
