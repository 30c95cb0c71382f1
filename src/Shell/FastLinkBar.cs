namespace Shell
{
  using Microsoft.WindowsCE.Forms;
  using System;
  using System.Collections;
  using System.Runtime.InteropServices;
  using eXPerience;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Windows.Forms;

  internal partial class FastLinkBar
  {
    private ArrayList fastLinks;
    private Rectangle overFlow;
    private BarMessageHook messageHook;

    public FastLinkBar(ArrayList fastLinks, Rectangle overFlow)
    {
      this.fastLinks = fastLinks;
      this.overFlow = overFlow;
      this.messageHook = new BarMessageHook(this);
    }

    /// <summary>
    /// Its window owns the popup menu, so the WM_MEASUREITEM and WM_DRAWITEM sent for the
    /// owner-drawn entries arrive here.
    /// </summary>
    private class BarMessageHook : MessageWindow
    {
      private FastLinkBar parent;

      public BarMessageHook(FastLinkBar parent)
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
        // Called after the handlers too, so the default processing still runs for every message.
        base.WndProc(ref msg);
      }
    }

    private const uint MF_OWNERDRAW = 0x100;
    private const uint TPM_RIGHTALIGN = 0x8;
    private const uint TPM_BOTTOMALIGN = 0x20;
    private const uint TPM_RETURNCMD = 0x100;
    /// <summary>
    /// Pixels around the icon and the text of each entry.
    /// </summary>
    private const int Margin = 4;

    internal void Show()
    {
      string[] names = new string[this.fastLinks.Count];
      for (int i = 0; i < names.Length; i++)
      {
        names[i] = ((ExecutableInfo)this.fastLinks[i]).DisplayName;
      }
      // TrackPopupMenuEx returns 0 when the menu closes without a choice. Entry ids are positions
      // + 1, so command - 1 indexes fastLinks.
      int command = TrackMenu(this.messageHook.Hwnd, names, this.overFlow);
      if (command > 0)
      {
        ((ExecutableInfo)this.fastLinks[command - 1]).Execute();
      }
    }

    // an owner-drawn menu of the texts beside button (screen), away from the bar's edge; returns the chosen position, 1-based
    internal static int TrackMenu(IntPtr owner, string[] texts, Rectangle button)
    {
      IntPtr menu = NativeMethods.CreatePopupMenu();
      // Each entry's item data is a native copy of its text that MeasureItem and DrawItem read
      // back. The copies are freed only after TrackPopupMenuEx has returned and the menu is
      // destroyed, since the draw messages come while it is open.
      IntPtr[] data = new IntPtr[texts.Length];
      for (int i = 0; i < data.Length; i++)
      {
        data[i] = Marshal.StringToHGlobalUni(texts[i]);
        NativeMethods.AppendMenuLong(menu, MF_OWNERDRAW, (uint)(i + 1), data[i]);
      }
      // Any other anchor, the top one among them, opens the menu down from the button's
      // bottom-left corner.
      Point point = new Point(button.Left, button.Bottom);
      uint flags = TPM_RETURNCMD;
      switch (AppSettings.Store.Settings.TaskBar.Anchor)
      {
        case TaskBarAnchor.Bottom:
          // A bottom bar: the menu's bottom edge sits on the button's top, so it opens upward.
          point.Y = button.Top;
          flags |= TPM_BOTTOMALIGN;
          break;
        case TaskBarAnchor.Left:
          // A left bar: the menu opens to the right of the button.
          point = new Point(button.Right, button.Top);
          break;
        case TaskBarAnchor.Right:
          // A right bar: the menu's right edge sits at the button's left, and it opens down from
          // the button's top.
          point.Y = button.Top;
          flags |= TPM_RIGHTALIGN;
          break;
      }
      int command = NativeMethods.TrackPopupMenuEx(menu, flags, point.X, point.Y, owner, IntPtr.Zero);
      NativeMethods.DestroyMenu(menu);
      foreach (IntPtr text in data)
      {
        Marshal.FreeHGlobal(text);
      }
      return command;
    }

    private void OnMeasureItem(ref Microsoft.WindowsCE.Forms.Message msg)
    {
      MeasureItem(ref msg, this.fastLinks);
    }

    private void OnDrawItem(ref Microsoft.WindowsCE.Forms.Message msg)
    {
      DrawItem(ref msg, this.fastLinks);
    }

    // an entry of TrackMenu's menu: its text, after its link's icon when there are links
    internal static void MeasureItem(ref Microsoft.WindowsCE.Forms.Message msg, ArrayList links)
    {
      // LParam points at the sender's MEASUREITEMSTRUCT; it is copied out, filled and written back
      // below.
      ShellMenu.MeasureItemInfo item = (ShellMenu.MeasureItemInfo)Marshal.PtrToStructure(msg.LParam, typeof(ShellMenu.MeasureItemInfo));
      // A 1 x 1 bitmap only to get a Graphics for MeasureString.
      Bitmap bitmap = new Bitmap(1, 1);
      Graphics graphics = Graphics.FromImage(bitmap);
      SizeF size = graphics.MeasureString(Marshal.PtrToStringUni(item.ItemData), AppSettings.MediumFont);
      graphics.Dispose();
      bitmap.Dispose();
      // With links the width is icon + Margin + text + 2 Margins: a 16-pixel icon and 50-pixel
      // text give 16 + 4 + 50 + 8 = 78. Without links the icon and its gap are left out.
      item.ItemWidth = (links == null ? 0 : TaskbarLayout.smallIconSize.Width + Margin) + (int)size.Width + Margin * 2;
      // The height is the taller of icon and text, plus Margin: max(16, 14) + 4 = 20.
      item.ItemHeight = Math.Max(links == null ? 0 : TaskbarLayout.smallIconSize.Height, (int)size.Height) + Margin;
      Marshal.StructureToPtr(item, msg.LParam, false);
      // A result of 1 tells the sender the message was handled.
      msg.Result = (IntPtr)1;
    }

    internal static void DrawItem(ref Microsoft.WindowsCE.Forms.Message msg, ArrayList links)
    {
      ShellMenu.DrawItemInfo item = (ShellMenu.DrawItemInfo)Marshal.PtrToStructure(msg.LParam, typeof(ShellMenu.DrawItemInfo));
      IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
      bool selected = (item.ItemState & 1) != 0; // ODS_SELECTED
      Rectangle area = Rectangle.FromLTRB(item.Bounds.Left, item.Bounds.Top, item.Bounds.Right, item.Bounds.Bottom);
      string text = Marshal.PtrToStringUni(item.ItemData);
      Graphics graphics = Graphics.FromHdc(item.Hdc);
      SolidBrush brush = new SolidBrush(colors[selected ? ThemeColors.StartPopupSelectedBackground1 : ThemeColors.StartPopupLeft]);
      graphics.FillRectangle(brush, area);
      int left = area.Left + Margin;
      if (links != null)
      {
        // ItemID is the 1-based id TrackMenu gave, so links must be the list the texts came from,
        // in the same order.
        Image icon = ((ExecutableInfo)links[item.ItemID - 1]).SmallIcon;
        Size iconSize = TaskbarLayout.smallIconSize;
        if (icon != null)
        {
          graphics.DrawImage(icon, new Rectangle(left, area.Top + (area.Height - iconSize.Height) / 2, iconSize.Width, iconSize.Height), 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, AppSettings.ColorKeyAttributes);
        }
        // The text starts after the icon's place even when the link has no icon, so the texts stay
        // in line.
        left += iconSize.Width + Margin;
      }
      brush.Color = colors[selected ? ThemeColors.StartPopupSelectedText1 : ThemeColors.StartPopupTextGroup2];
      graphics.DrawString(text, AppSettings.MediumFont, brush, left, area.Top + AppSettings.CenterTextY(graphics, area.Height, text, AppSettings.MediumFont));
      brush.Dispose();
      graphics.Dispose();
      msg.Result = (IntPtr)1;
    }
  }
}
