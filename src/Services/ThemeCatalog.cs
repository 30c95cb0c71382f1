/*
 * Color theme page. It builds the list of built-in and registry-defined themes and keeps the theme
 * picked on the page apart from the applied one. The choice is written to the registry only when
 * the dialog closes with OK. The preview paints the picked theme, while the rest of the shell
 * reads AppliedColors.
 */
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
		/// <summary>
		/// The theme picked on the page. savedColors and savedColorKey hold the applied theme and
		/// change only on load or OK.
		/// </summary>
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
	
		// the applied theme; the one chosen on the page (colors) only shows in the preview until saved
		internal IColorSet AppliedColors
		{
			get { return this.savedColors; }
		}

		public string DisplayName
		{
			get { return "Color Themes"; }
		}

		public string GetModuleKey()
		{
			return this.colorKey;
		}

		// the ten schemes, then the custom ones (key Themes: name = "RRGGBB,..." in ThemeColors order)
		public void Initialize()
		{
			this.themes = new ArrayList(new ThemeBase[] { new BlueTheme(), new GrayTheme(), new GreenTheme(), new MaroonTheme(),
				new OliveTheme(), new OrangeTheme(), new PinkTheme(), new PurpleTheme(), new SilverTheme(), new YellowTheme() });
			this.customThemes = new ArrayList();
			RegistryKey key = AppSettings.OpenSettingsKey();
			RegistryKey custom = key.OpenSubKey("Themes");
			if (custom != null)
			{
				foreach (string name in custom.GetValueNames())
				{
					// Each custom theme starts as a Blue theme, so colors its value does not list
					// keep Blue's values.
					ThemeBase theme = new BlueTheme();
					theme.Title = name;
					string[] values = ((string)custom.GetValue(name)).Split(',');
					for (int i = 0; i < values.Length; i++)
					{
						// Tokens are parsed as hex and alpha is forced to 255, since six digits
						// leave it at 0: FF8000 gives red 255, green 128, blue 0. A token that is
						// not hex throws.
						theme[i] = Color.FromArgb(255, Color.FromArgb(System.Convert.ToInt32(values[i], 16)));
					}
					this.customThemes.Add(theme);
				}
				custom.Close();
			}
			this.themes.AddRange(this.customThemes);
			this.SelectByName((string)key.GetValue("Theme", AppSettings.ThemeName));
			key.Close();
			this.savedColorKey = this.colorKey;
			this.savedColors = this.colors;
			// The host is made once and kept across reloads; clearing its cached image makes the
			// preview redraw.
			if (this.host == null)
			{
				this.host = new HostWindow(SettingsForm.Instance.rootControl, this);
			}
			this.host.CachedImage = null;
		}

		public void Reset()
		{
			// Drops the page's choice and picks the applied theme again by its title.
			this.SelectByName(this.savedColorKey);
			this.host.Invalidate();
		}

		public void Release()
		{
			this.host.CachedImage = null;
		}

		public void HandleSettingsEvent(Control sender, EventType eventType, object eventObject)
		{
			switch (eventType)
			{
			case EventType.AfterDialogInit:
				SettingsForm.Instance.ShowChoice(SettingsForm.Instance.colorLabel, "Color scheme:", SettingsForm.Instance.comboBox5, this.themes.ToArray(), this.selectedIndex);
				break;
			case EventType.SelectedIndexChanged:
				// eventObject must be a boxed list index in range; the choice affects only the
				// preview.
				this.Select((int)eventObject);
				this.host.Invalidate();
				break;
			case EventType.OnDialogClose:
				// Cancel or any other result leaves the registry and the applied theme unchanged.
				if ((DialogResult)eventObject == DialogResult.OK)
				{
					// the shell takes the saved name on the refresh message (1025)
					RegistryKey key = AppSettings.OpenSettingsKey();
					key.SetValue("Theme", this.colorKey);
					key.Close();
					this.savedColorKey = this.colorKey;
					this.savedColors = this.colors;
				}
				break;
			}
		}

		private void Select(int index)
		{
			this.selectedIndex = index;
			this.colors = (IColorSet)this.themes[index];
			this.colorKey = this.colors.Title;
		}

		// the theme of that name, Blue when there is none
		private void SelectByName(string name)
		{
			int index = 0;
			for (int i = 0; i < this.themes.Count; i++)
			{
				// The comparison is case-sensitive and the loop does not stop at a match, so with
				// duplicate titles the last one wins, letting a custom theme shadow a built-in of
				// the same name.
				if (((IColorSet)this.themes[i]).Title == name)
				{
					index = i;
				}
			}
			this.Select(index);
		}

		// the preview: a title bar over the dialog background, the taskbar with its start button and tray below
		public void PaintContent(Graphics g, Rectangle RotatedArea)
		{
			if (this.brush == null)
			{
				this.brush = new SolidBrush(Color.Black);
			}
			this.brush.Color = this.colors[ThemeColors.DialogBackground];
			g.FillRectangle(this.brush, RotatedArea);
			// The title bar spreads 23 colors over 16 rows: row y takes offset y * 23 / 16, so row
			// 15 uses offset 21.
			this.FillBar(g, new Rectangle(RotatedArea.X, RotatedArea.Y, RotatedArea.Width, 16), ThemeColors.DialogSelectedTitle1, 23, true);
			this.brush.Color = this.colors[ThemeColors.DialogSelectedTitleText];
			g.DrawString(this.colors.Title, AppSettings.SmallBoldFont, this.brush, RotatedArea.X + 3, RotatedArea.Y + 1);
			this.previewBounds = new Rectangle(RotatedArea.X, RotatedArea.Bottom - 20, RotatedArea.Width, 20);
			// Taskbar and tray give each of their first rows its own color and reuse the last
			// color for the rest: taskbar rows 0 to 4 use offsets 0 to 4, and rows 5 to 19 use
			// offset 5.
			this.FillBar(g, this.previewBounds, ThemeColors.TaskBar1, 6, false);
			this.FillBar(g, new Rectangle(RotatedArea.Right - 40, this.previewBounds.Y, 40, 20), ThemeColors.SystemBar1, 7, false);
			this.brush.Color = this.colors[ThemeColors.StartButton];
			g.FillRectangle(this.brush, RotatedArea.X, this.previewBounds.Y + 1, 44, 19);
		}

		// the rows of area in count colors from first on: spread over the height, or a line each and the last for the rest
		private void FillBar(Graphics g, Rectangle area, ThemeColors first, int count, bool spread)
		{
			for (int y = 0; y < area.Height; y++)
			{
				// Relies on the needed colors lying at consecutive indexes after first. An area of
				// height 0 skips the loop, so the division never runs with a zero height.
				this.brush.Color = this.colors[(int)first + (spread ? y * count / area.Height : System.Math.Min(y, count - 1))];
				g.FillRectangle(this.brush, area.X, area.Y + y, area.Width, 1);
			}
		}
	}


}
