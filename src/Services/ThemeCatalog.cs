using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using eXPerience;
using Microsoft.Win32;
using OpenNETCF.Diagnostics;



namespace Shell
{
	internal partial class ThemeCatalog : IShellItem, IPaintable
	{
		internal const string ThemeWinXp = "Win XP";
		internal const string ThemeBlueDefault = "Blue (default)";
		internal const string ThemeWinMobile = "Win Mobile";
		internal const string ThemeDefault = "Default";
		internal const int DefaultBarHeight = 116;
		private int selectedIndex = 0;
		private bool loaded = false;
		private string themeName;
		private string themeFile;
		private ArrayList themes;
		private ArrayList customThemes;
		private bool modified = false;
		private HostWindow host;
		private SolidBrush brush;
		private Rectangle bounds;
		private Rectangle previewBounds;
		private IColorSet colors;
		private IColorSet savedColors;
		private string colorKey;
		private string savedColorKey;
		private INamedColorMap namedColors;
		private INamedColorMap savedNamedColors;
		private ArrayList fonts;
		private ArrayList savedFonts;
		private HostWindow previewHost;
		private bool isCustom;
		private string fontKey;
		private FontSchemeStyles fontStyle = FontSchemeStyles.Default;
		private Hashtable fontTable;
		private Hashtable savedFontTable;
		private Hashtable iconTable;
		private Hashtable savedIconTable;
		private Hashtable imageTable;
		private Hashtable savedImageTable;
		private Hashtable settingsTable;
	}


}
