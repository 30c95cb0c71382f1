namespace Shell
{
  using System;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.IO;
  using System.Windows.Forms;

  internal partial class AppSettings
  {
    internal const string ProductName = "eXPerience";
    internal static readonly string Version;
    /// <summary>
    /// Kept with a leading backslash so it can follow a hive name, as in "HKEY_CURRENT_USER" +
    /// RegistryKey; OpenSettingsKey strips it for CreateSubKey.
    /// </summary>
    internal const string RegistryKey = @"\SOFTWARE\QuaviMex\eXPerience";
    internal const int NoHandle = -10000;
    internal static bool IsFirstRun;
    internal static int ScreenWidth;
    internal static int ScreenHeight;
    internal static string ThemeName;
    internal static string ThemeFile;
    internal static string IconsPath;
    internal static string WallpaperPath;
    internal static ShellForm Store;
    internal static string WindowsPath;
    internal static string TodayPath;
    internal static string TodayWaterImagePath;
    internal static string StartWaterImagePath;
    internal static bool UseSmallIcons;
    internal static bool UseLargeFonts;
    internal static int AccentColorArgb;
    private static eXPerience.VGAModes vgaMode;
    internal static ImageAttributes ColorKeyAttributes;
    internal static SolidBrush AccentBrush;
    internal static Pen AccentPen;
    internal static Font SmallFont;
    internal static Font SmallBoldFont;
    internal static Font MediumFont;
    internal static Font MediumBoldFont;
    internal static SolidBrush BlackBrush;
    internal static SolidBrush GrayBrush;
    internal static SolidBrush LightGrayBrush;
    internal static SolidBrush SilverBrush;
    internal static SolidBrush WhiteBrush;
    internal static SolidBrush DarkBlueBrush;
    internal static SolidBrush HighlightBrush;
    internal static SolidBrush ShadowBrush;
    internal static Pen DarkBluePen;
    internal static Pen BlackPen;
    internal static Pen EmptyPen;
    internal static string SpareText01;
    internal static string SpareText02;
    internal static string SpareText03;
    internal static string SpareText04;
    internal static string SpareText05;
    internal static string SpareText06;
    internal static string SpareText07;
    internal static string SpareText08;
    internal static string SpareText09;
    internal static string SpareText10;
    internal static string SpareText11;
    internal static string SpareText12;
    internal static string SpareText13;
    internal static string SpareText14;
    internal static string SpareText15;
    internal static string SpareText16;

    /// <summary>
    /// The order matters. The defaults come first, then LoadSettings replaces ThemeName,
    /// WallpaperPath and the VGA mode from the registry. LoadTheme builds its paths from that
    /// ThemeName, and ApplyScreenMode needs ScreenWidth and ScreenHeight, read above.
    /// </summary>
    static AppSettings()
    {
      Version = "2.09";
      IsFirstRun = false;
      ScreenWidth = Screen.PrimaryScreen.Bounds.Width;
      ScreenHeight = Screen.PrimaryScreen.Bounds.Height;
      WindowsPath = Path.DirectorySeparatorChar + @"windows";
      TodayWaterImagePath = WindowsPath + Path.DirectorySeparatorChar + @"tdywater.gif";
      StartWaterImagePath = WindowsPath + Path.DirectorySeparatorChar + @"stwater.gif";
      UseSmallIcons = false;
      UseLargeFonts = false;
      vgaMode = eXPerience.VGAModes.Standard;
      AccentColorArgb = ColorToInt(Color.DarkSalmon);
      AccentPen = new Pen(Color.DarkSalmon);
      AccentBrush = new SolidBrush(Color.DarkSalmon);
      SmallFont = new Font("Tahoma", 8f, FontStyle.Regular);
      SmallBoldFont = new Font("Tahoma", 8f, FontStyle.Bold);
      MediumFont = new Font("Tahoma", 9f, FontStyle.Regular);
      MediumBoldFont = new Font("Tahoma", 9f, FontStyle.Bold);
      BlackBrush = new SolidBrush(Color.Black);
      GrayBrush = new SolidBrush(Color.Gray);
      LightGrayBrush = new SolidBrush(Color.LightGray);
      SilverBrush = new SolidBrush(Color.Silver);
      WhiteBrush = new SolidBrush(Color.White);
      DarkBlueBrush = new SolidBrush(Color.DarkBlue);
      HighlightBrush = new SolidBrush(Color.FromArgb(0x79, 0x99, 0xde));
      ShadowBrush = new SolidBrush(Color.Black);
      DarkBluePen = new Pen(Color.DarkBlue);
      BlackPen = new Pen(Color.Black);
      EmptyPen = new Pen(Color.Empty);
      SpareText01 = "";
      SpareText02 = "";
      SpareText03 = "";
      SpareText04 = "";
      SpareText05 = "";
      SpareText06 = "";
      SpareText07 = "";
      SpareText08 = "";
      SpareText09 = "";
      SpareText10 = "";
      SpareText11 = "";
      SpareText12 = "";
      SpareText13 = "";
      SpareText14 = "";
      SpareText15 = "";
      SpareText16 = "";
      // Images drawn with these attributes lose every pixel of exactly DarkSalmon, because the low
      // and high keys are the same colour.
      ColorKeyAttributes = new ImageAttributes();
      ColorKeyAttributes.SetColorKey(Color.DarkSalmon, Color.DarkSalmon);
      LoadSettings();
      LoadTheme();
      ApplyScreenMode();
    }

    private AppSettings()
    {
    }

    internal static Microsoft.Win32.RegistryKey OpenSettingsKey()
    {
      // CreateSubKey opens the key, or creates it empty when it is not there yet. The caller must
      // Close the key it gets.
      return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegistryKey.TrimStart('\\'));
    }

    internal static void LoadSettings()
    {
      Microsoft.Win32.RegistryKey key = OpenSettingsKey();
      // A key with no values yet, as CreateSubKey leaves it when it had to create it, marks the
      // first run.
      IsFirstRun = key.ValueCount == 0;
      ThemeName = (string)key.GetValue("Theme", ThemeCatalog.ThemeBlueDefault);
      WallpaperPath = (string)key.GetValue("Wallpaper", "");
      // The value must be a DWORD: unboxing a value stored as a string throws
      // InvalidCastException.
      vgaMode = (eXPerience.VGAModes)(int)key.GetValue("VgaMode", (int)eXPerience.VGAModes.Standard);
      key.Close();
    }

    // the files of the theme ThemeName: \Windows\eXPerience\name.xml and its icons
    internal static void LoadTheme()
    {
      // For a theme named Blue this gives \windows\eXPerience\Blue.xml and the folder
      // \windows\eXPerience\Icons.
      string folder = WindowsPath + Path.DirectorySeparatorChar + ProductName + Path.DirectorySeparatorChar;
      ThemeFile = folder + ThemeName + ".xml";
      IconsPath = folder + "Icons";
    }

    // a VGA screen (480 pixels or more on its short side)
    private static void ApplyScreenMode()
    {
      // 480 x 640 or 640 x 480 gives true; 240 x 320 gives false.
      UseSmallIcons = Math.Min(ScreenWidth, ScreenHeight) >= 480;
    }

    private static int ColorToInt(Color color)
    {
      return color.ToArgb();
    }

    // the Win32 COLORREF, 0x00BBGGRR
    internal static int ToColorRef(Color color)
    {
      // Alpha is dropped and red ends in the low byte: R 0x12, G 0x34, B 0x56 gives 0x563412.
      return color.R | (color.G << 8) | (color.B << 16);
    }

    internal static eXPerience.VGAModes VgaMode
    {
      get { return vgaMode; }
    }

    // the last part of the path without its extension
    internal static string GetDisplayName(string path)
    {
      // With no separator LastIndexOfAny gives -1, so the whole path is the name:
      // "\Windows\calc.exe" and "calc.exe" both give "calc". A null path throws.
      string name = path.Substring(path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
      int dot = name.LastIndexOf('.');
      // dot > 0 keeps a name that only starts with a dot, such as ".txt", whole; "a.b.c" gives
      // "a.b".
      return dot > 0 ? name.Substring(0, dot) : name;
    }

    internal static bool HitTest(Rectangle bounds, int x, int y)
    {
      return bounds.Contains(x, y);
    }

    // the x and y that centre the text
    internal static int CenterTextX(Graphics graphics, int width, string text, Font font)
    {
      // Text wider than the width gives a negative offset, so it overhangs both sides evenly; the
      // division truncates toward zero.
      return (width - (int)graphics.MeasureString(text, font).Width) / 2;
    }

    internal static int CenterTextY(Graphics graphics, int height, string text, Font font)
    {
      return (height - (int)graphics.MeasureString(text, font).Height) / 2;
    }

    internal static IntPtr GetHandle(Control control)
    {
      return control.Handle;
    }

    // draws the icon (size x size) at x, y, through its mask
    internal static void DrawIcon(IntPtr icon, IntPtr hDC, int x, int y, int size)
    {
      // Flag 3 is DI_NORMAL, the image through its mask; step 0 and no brush draw straight to hDC
      // at size x size.
      NativeMethods.DrawIconEx(hDC, x, y, icon, size, size, 0, IntPtr.Zero, 3);
    }
  }
}
