namespace Shell
{
  using Microsoft.WindowsCE.Forms;
  using eXPerience;
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;

  internal partial class ShellMenu
  {
    /// <summary>
    /// Built when the type loads. The constructor already creates a menu and allocates its strings,
    /// and the first Show frees them before rebuilding.
    /// </summary>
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
      // Initialize must come first, because LoadItems clears menuItems, which would still be null
      // otherwise.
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
          case NativeMethods.DrawItemMessage:
            this.parent.OnDrawItem(ref msg);
            break;

          case NativeMethods.MeasureItemMessage:
            this.parent.OnMeasureItem(ref msg);
            break;
        }
        // Every message, handled here or not, still reaches the default handling.
        base.WndProc(ref msg);
      }
    }

    private const string TaskManagerLabel = "Task Manager";
    private const uint MF_POPUP = 0x10;
    private const uint MF_OWNERDRAW = 0x100;
    private const uint MF_SEPARATOR = 0x800;
    private const uint TPM_RIGHTALIGN = 0x8;
    private const uint TPM_BOTTOMALIGN = 0x20;
    private const uint TPM_RETURNCMD = 0x100;

    // Action: a label, a WindowInfo, a ScreenOrientations or a submenu handle
    internal class MenuEntry
    {
      internal string Text;
      internal object Action;
      internal IntPtr Data;

      internal MenuEntry(string text, object action)
      {
        this.Text = text;
        this.Action = action;
        // This unmanaged copy of the text becomes the menu item's data and stays allocated until
        // Release frees it.
        this.Data = Marshal.StringToHGlobalUni(text);
      }
    }

    /// <summary>
    /// The field order and widths mirror the Win32 MEASUREITEMSTRUCT and must not change.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MeasureItemInfo
    {
      public int CtlType;
      public int CtlID;
      public int ItemID;
      public int ItemWidth;
      public int ItemHeight;
      public IntPtr ItemData;
    }

    /// <summary>
    /// This mirrors the Win32 DRAWITEMSTRUCT field for field, so reordering breaks the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DrawItemInfo
    {
      public int CtlType;
      public int CtlID;
      public int ItemID;
      public int ItemAction;
      public int ItemState;
      public IntPtr HwndItem;
      public IntPtr Hdc;
      public NativeMethods.NativeRect Bounds;
      public IntPtr ItemData;
    }

    internal static ShellMenu SpecialItems
    {
      get { return instance; }
    }

    internal IconPair this[string name]
    {
      get
      {
        switch (name)
        {
          case RunningProgramsLabel:
          case OriginalMenuLabel:
          case GoTodayLabel:
          case StartLabel:
          case SoftResetLabel:
          case PowerOffLabel:
          case ExitLabel:
          case SafeExitLabel:
            // "Soft Reset" gives "softreset16.ico" and "softreset32.ico"; any other name gives
            // null.
            string key = name.Replace(" ", "").ToLower();
            return new IconPair(key + "16.ico", key + "32.ico");
        }
        return null;
      }
    }

    private void Initialize()
    {
      this.messageHook = new MessageHook(this);
      this.menuItems = new ArrayList();
    }

    // the entries show the texts of the Texts page; each acts on its label
    private void LoadItems()
    {
      ThemeSettings texts = AppSettings.Store.Settings.Texts;
      // Release must come before Clear, since it frees the strings of the entries still held in
      // menuItems.
      this.Release();
      this.menuItems.Clear();
      this.menuHandle = NativeMethods.CreatePopupMenu();
      IntPtr programs = NativeMethods.CreatePopupMenu();
      WindowInfo[] windows = WindowInfo.GetTopLevelWindows();
      for (int i = 0; i < windows.Length; i++)
      {
        this.Add(programs, windows[i].ToString(), windows[i]);
      }
      // The task manager entry does the same as Running Programs.
      this.Add(programs, TaskManagerLabel, RunningProgramsLabel);
      this.Add(this.menuHandle, texts[RunningProgramsLabel], programs);
      this.Add(this.menuHandle, texts[GoTodayLabel], GoTodayLabel);
      // Separators add nothing to menuItems, so they take no command id.
      NativeMethods.AppendMenuLong2(this.menuHandle, MF_SEPARATOR, IntPtr.Zero, 0);
      DateTime now = DateTime.Now;
      this.Add(this.menuHandle, TimeLabel + ": " + now.ToShortTimeString(), TimeLabel);
      this.Add(this.menuHandle, DateLabel + ": " + now.ToShortDateString(), DateLabel);
      this.Add(this.menuHandle, DayLabel + ": " + now.ToString("dddd"), DayLabel);
      NativeMethods.PowerStatus power = new NativeMethods.PowerStatus();
      NativeMethods.GetSystemPowerStatusEx(ref power, true);
      this.Add(this.menuHandle, GetBatteryText(texts[MainBatteryLabel], power.BatteryLifePercent), MainBatteryLabel);
      this.Add(this.menuHandle, GetBatteryText(texts[BackupBatteryLabel], power.BackupBatteryLifePercent), BackupBatteryLabel);
      NativeMethods.MemoryStatus memory = new NativeMethods.MemoryStatus();
      // The size field must be set before the call.
      memory.Length = (uint)Marshal.SizeOf(memory);
      NativeMethods.GlobalMemoryStatus(ref memory);
      // AvailPhys is in bytes, so 8388608 shows as 8192 KB.
      this.Add(this.menuHandle, texts[FreeMemoryLabel] + ": " + memory.AvailPhys / 1024 + " KB", FreeMemoryLabel);
      NativeMethods.AppendMenuLong2(this.menuHandle, MF_SEPARATOR, IntPtr.Zero, 0);
      IntPtr orientations = NativeMethods.CreatePopupMenu();
      for (int i = 0; i < OrientationSettings.ChoiceNames.Length; i++)
      {
        // Choice i maps to orientation value i + 1, so the first name is value 1.
        this.Add(orientations, OrientationSettings.ChoiceNames[i], (ScreenOrientations)(i + 1));
      }
      // Submenus are appended to the top menu, so destroying it in Release destroys them too.
      this.Add(this.menuHandle, texts[ScreenOrientationLabel], orientations);
      NativeMethods.AppendMenuLong2(this.menuHandle, MF_SEPARATOR, IntPtr.Zero, 0);
      this.Add(this.menuHandle, texts[SoftResetLabel], SoftResetLabel);
      this.Add(this.menuHandle, texts[PowerOffLabel], PowerOffLabel);
      this.Add(this.menuHandle, texts[ExitLabel], ExitLabel);
      this.Add(this.menuHandle, texts[SafeExitLabel], SafeExitLabel);
    }

    // an owner-drawn entry; its command id is its position in menuItems, 1-based
    private void Add(IntPtr menu, string text, object action)
    {
      MenuEntry entry = new MenuEntry(text, action);
      this.menuItems.Add(entry);
      // A submenu's id is its handle, as MF_POPUP requires. The entry still takes a slot in
      // menuItems, so later ids keep matching positions.
      if (action is IntPtr)
      {
        NativeMethods.AppendMenuLong(menu, MF_POPUP | MF_OWNERDRAW, (uint)((IntPtr)action).ToInt32(), entry.Data);
        return;
      }
      // Reading the count after the add makes ids 1-based, so the third entry gets id 3.
      NativeMethods.AppendMenuLong(menu, MF_OWNERDRAW, (uint)this.menuItems.Count, entry.Data);
    }

    internal static string GetBatteryText(string label, byte percent)
    {
      // A reading above 100 means the level is not known.
      if (percent > 100)
      {
        return label + ": unknown";
      }
      // "Main Battery" at 57 gives "Main Battery: 57%".
      return label + ": " + percent + "%";
    }

    // opens away from the taskbar; the chosen entry is carried out
    internal static void Show(int x, int y)
    {
      // With TPM_RETURNCMD the call returns the chosen id, or 0 when dismissed, instead of posting
      // a command.
      uint flags = TPM_RETURNCMD;
      switch (AppSettings.Store.Settings.TaskBar.Anchor)
      {
        case TaskBarAnchor.Bottom:
          flags |= TPM_BOTTOMALIGN;
          break;
        case TaskBarAnchor.Right:
          flags |= TPM_RIGHTALIGN;
          break;
      }
      // The menu is rebuilt on each show so that windows, time, battery and memory are current.
      instance.LoadItems();
      int command = NativeMethods.TrackPopupMenuEx(instance.menuHandle, flags, x, y, instance.messageHook.Hwnd, IntPtr.Zero);
      // The menu is released before Run, so Run may use only Text and Action, never Data.
      instance.Release();
      if (command > 0)
      {
        instance.Run((MenuEntry)instance.menuItems[command - 1]);
      }
    }

    private void Release()
    {
      // After Show has released, the next LoadItems returns here, so the strings are never freed
      // twice.
      if (this.menuHandle == IntPtr.Zero)
      {
        return;
      }
      NativeMethods.DestroyMenu(this.menuHandle);
      this.menuHandle = IntPtr.Zero;
      foreach (MenuEntry entry in this.menuItems)
      {
        Marshal.FreeHGlobal(entry.Data);
      }
    }

    private void Run(MenuEntry entry)
    {
      // Only window and orientation actions are handled before the label switch.
      if (entry.Action is WindowInfo)
      {
        ((WindowInfo)entry.Action).Activate();
        return;
      }
      if (entry.Action is ScreenOrientations)
      {
        OrientationSettings.ChangeOrientation((ScreenOrientations)entry.Action);
        return;
      }
      switch ((string)entry.Action)
      {
        case RunningProgramsLabel:
          SettingsForm.Instance.ShowPanel(new ListSwitcher());
          break;
        case GoTodayLabel:
          AppSettings.Store.Activate();
          break;
        case SoftResetLabel:
          ShellUtility.SoftReset();
          break;
        case PowerOffLabel:
          ShellUtility.PowerOff();
          break;
        case ExitLabel:
          AppSettings.Store.Close();
          break;
        case SafeExitLabel:
          ShellUtility.SafeExit();
          break;
        default:
          // The time, date, day, battery and memory entries just show their text, titled with
          // their label.
          MessageBox.Show(entry.Text, (string)entry.Action);
          break;
      }
    }

    private void OnMeasureItem(ref Microsoft.WindowsCE.Forms.Message msg)
    {
      FastLinkBar.MeasureItem(ref msg, null);
    }

    private void OnDrawItem(ref Microsoft.WindowsCE.Forms.Message msg)
    {
      FastLinkBar.DrawItem(ref msg, null);
    }
  }
}
