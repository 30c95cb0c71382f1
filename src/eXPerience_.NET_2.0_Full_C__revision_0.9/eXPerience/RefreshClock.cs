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
  }
}
