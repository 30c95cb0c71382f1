namespace Shell
{
  internal class ShellUtility
  {
    private ShellUtility()
    {
    }

    // a Pocket PC shortcut "NN#target args" (NN = the length of the rest) gives "target args"
    internal static string ReadShortcut(string path)
    {
      // No line, no '#', or a non-number before it throws. A larger NN is cut to the text there,
      // so "17#\Windows\calc.exe" gives "\Windows\calc.exe".
      System.IO.StreamReader reader = new System.IO.StreamReader(path);
      string text = reader.ReadLine();
      reader.Close();
      int mark = text.IndexOf('#');
      string rest = text.Substring(mark + 1);
      int length = int.Parse(text.Substring(0, mark));
      return rest.Substring(0, System.Math.Min(length, rest.Length));
    }

    // the shell's icon of a file (SHGetFileInfo, SHGFI_ICON | SHGFI_LARGEICON)
    internal static System.IntPtr GetIconHandle(string path)
    {
      // SHFILEINFO holds the icon handle, two 4-byte fields, then 260 plus 80 UTF-16 characters
      // (680 bytes).
      byte[] info = new byte[System.IntPtr.Size + 8 + 680];
      NativeMethods.SHGetFileInfo(path, 0, info, (uint)info.Length, 0x100);
      // The handle is the first field. The caller owns it and must destroy it.
      return new System.IntPtr(System.IntPtr.Size == 8 ? System.BitConverter.ToInt64(info, 0) : System.BitConverter.ToInt32(info, 0));
    }

    internal static System.Drawing.Image GetSmallIcon(string path)
    {
      return ShellUtility.GetIcon(path, 16);
    }

    internal static System.Drawing.Image GetLargeIcon(string path)
    {
      return ShellUtility.GetIcon(path, 32);
    }

    // blank where the shell has no icon
    private static System.Drawing.Image GetIcon(string path, int size)
    {
      System.Drawing.Bitmap image = new System.Drawing.Bitmap(size, size);
      System.IntPtr icon = ShellUtility.GetIconHandle(path);
      if (icon != System.IntPtr.Zero)
      {
        System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image);
        System.IntPtr hdc = graphics.GetHdc();
        // Flag 3 draws both image and mask.
        NativeMethods.DrawIconEx(hdc, 0, 0, icon, size, size, 0, System.IntPtr.Zero, 3);
        graphics.ReleaseHdc(hdc);
        graphics.Dispose();
        // The handle from GetIconHandle is freed once it has been drawn.
        NativeMethods.DestroyIcon(icon);
      }
      return image;
    }

    internal static void PowerOff()
    {
      NativeMethods.GwesPowerOffSystem();
    }

    // IOCTL_HAL_REBOOT
    internal static void SoftReset()
    {
      NativeMethods.KernelIoControl(0x101003C, System.IntPtr.Zero, 0, System.IntPtr.Zero, 0, System.IntPtr.Zero);
    }

    // gives the device back its Today items; closing gives back its taskbar
    internal static void SafeExit()
    {
      // The Today items are restored before the shell closes.
      NativeMethods.RefreshTodayScreen();
      AppSettings.Store.Close();
    }
  }
}
