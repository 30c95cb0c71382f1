namespace Shell
{
  using Microsoft.WindowsCE.Forms;
  using System;
  using System.Collections;
  using System.Windows.Forms;

  internal partial class ShellMenu
  {
    private static readonly ShellMenu instance = new ShellMenu();
    internal const string RunningProgramsLabel = "Running Programs";
    internal const string OriginalMenuLabel = "Original Menu";
    internal const string GoTodayLabel = "Go Today";
    internal const string TimeLabel = "Time";
    internal const string DateLabel = "Date";
    internal const string DayLabel = "Day";
    internal const string StartLabel = "Start";
    internal const string SoftResetLabel = "Soft Reset";
    internal const string PowerOffLabel = "Power Off";
    internal const string ExitLabel = "Exit";
    internal const string SafeExitLabel = "Safe Exit";
    internal const string MainBatteryLabel = "Main Battery";
    internal const string BackupBatteryLabel = "Backup Battery";
    internal const string FreeMemoryLabel = "Free Memory";
    internal const string ScreenOrientationLabel = "Screen Orientation";
    private IntPtr menuHandle;
    private MessageHook messageHook;
    private ArrayList menuItems;

    public ShellMenu()
    {
      this.Initialize();
      this.LoadItems();
    }

    private class MessageHook : MessageWindow
    {
      private ShellMenu parent;

      public MessageHook(ShellMenu parent)
      {
        this.parent = parent;
      }

      protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
      {
        switch (msg.Msg)
        {
          case 0x2b:
            this.parent.OnDrawItem(ref msg);
            break;

          case 0x2c:
            this.parent.OnMeasureItem(ref msg);
            break;
        }
        base.WndProc(ref msg);
      }
    }
  }
}
