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
      timer.Interval = 1;
      timer.Tick += new EventHandler(OnTick);
    }

    private static DateTime CurrentTime
    {
      get { return DateTime.Now; }
    }

    // reading the time starts the clock
    internal static DateTime dtj
    {
      get
      {
        timer.Enabled = true;
        return lastTime;
      }
    }

    private static void OnTick(object sender, EventArgs e)
    {
      timer.Interval = 1000;
      previousTime = lastTime;
      lastTime = CurrentTime;
      if (AppSettings.Store.Forms != null && AppSettings.Store.Forms.Taskbar != null)
      {
        AppSettings.Store.Forms.Taskbar.Invalidate();
      }
    }
  }
}
