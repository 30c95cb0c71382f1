/*
 * Singleton holding the desktop icons. The static constructor builds the instance and calls
 * InitializeStatics, which reads the global options from the Desktop key and one ExecutableInfo
 * per subkey. GetBounds places the index-th icon in a grid of 80x68 cells offset by the dock
 * margins. Draw paints an icon and its name into such a cell by the global size and name options.
 * The static bounds and text brush are rebuilt on each reload.
 */
using eXPerience;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
namespace Shell
{
	internal partial class GlobalSettings
	{
		internal enum GlobalNames
		{
			Individual,
			Hide,
			Show
		}
		internal enum GlobalSizes
		{
			Individual,
			Small,
			Large
		}
		internal enum GlobalVisibilities
		{
			Hide,
			Show
		}
		/// <summary>
		/// Scratch state reused by GetBounds; Rectangle is a struct, so callers get a copy of
		/// bounds.
		/// </summary>
		private sealed class GlobalItemState
		{
			public Rectangle bounds;

			public int column;

			public int row;
		}

		/// <summary>
		/// Side of a large icon in pixels; small icons are drawn at half this.
		/// </summary>
		internal static int sizeSetting;
		internal static Rectangle defaultBounds;
		internal static Brush defaultBrush;
		private GlobalSettings.GlobalSizes globalSize = GlobalSettings.GlobalSizes.Individual;
		private GlobalSettings.GlobalNames globalNames = GlobalSettings.GlobalNames.Individual;
		private GlobalSettings.GlobalVisibilities globalVisibility = GlobalSettings.GlobalVisibilities.Show;
		private Color textColor = Color.Black;
		private Font font = AppSettings.MediumBoldFont;
		private bool isLoaded = false;
		private GlobalSettings.GlobalItemState state;
		private ArrayList items;
		private int itemWidth = 80;
		private int itemHeight = 68;
		private static readonly GlobalSettings instance;
		private GlobalSettings()
		{
			this.items = new ArrayList();
			this.state = new GlobalSettings.GlobalItemState();
		}
		static GlobalSettings()
		{
			// The brush is made before InitializeStatics runs, so that its first call has a brush
			// to dispose.
			GlobalSettings.defaultBrush = new SolidBrush(Color.Black);
			GlobalSettings.instance = new GlobalSettings();
			GlobalSettings.InitializeStatics();
		}
		// key Desktop of the settings; its subkeys, in the order of their names, are the icons (read again on message 1025)
		internal static void InitializeStatics()
		{
			GlobalSettings settings = GlobalSettings.instance;
			// Cleared so a reload replaces the list instead of adding to it.
			settings.items.Clear();
			// CreateSubKey opens the key, or creates it on first run.
			RegistryKey key = AppSettings.OpenSettingsKey().CreateSubKey("Desktop");
			// The casts expect DWORD values. Defaults: individual size and names, icons shown,
			// black text.
			settings.globalSize = (GlobalSettings.GlobalSizes)(int)key.GetValue("GlobalSize", 0);
			settings.globalNames = (GlobalSettings.GlobalNames)(int)key.GetValue("GlobalNames", 0);
			settings.globalVisibility = (GlobalSettings.GlobalVisibilities)(int)key.GetValue("GlobalVisibility", 1);
			settings.textColor = Color.FromArgb((int)key.GetValue("TextColor", Color.Black.ToArgb()));
			string[] names = key.GetSubKeyNames();
			// The icons follow the sorted subkey names, so "10" comes before "2".
			Array.Sort(names);
			foreach (string name in names)
			{
				RegistryKey itemKey = key.OpenSubKey(name);
				ExecutableInfo info = new ExecutableInfo((string)itemKey.GetValue("Path", ""), (string)itemKey.GetValue("Parameters", ""), (ExecutableTypes)(int)itemKey.GetValue("Type", 0));
				info.DisplayName = (string)itemKey.GetValue("Name", "");
				// An icon with no Size value is large.
				info.IconSize = (IconSize)(int)itemKey.GetValue("Size", (int)IconSize.Large);
				settings.items.Add(info);
				itemKey.Close();
			}
			key.Close();
			GlobalSettings.sizeSetting = 32;
			GlobalSettings.defaultBounds = new Rectangle(0, 0, settings.itemWidth, settings.itemHeight);
			// The old text brush is disposed and replaced with one in the loaded text colour.
			GlobalSettings.defaultBrush.Dispose();
			GlobalSettings.defaultBrush = new SolidBrush(settings.textColor);
			settings.isLoaded = true;
		}
		// none while they are hidden
		internal static ArrayList Items
		{
			get
			{
				// While hidden, callers get a new empty list, so they draw nothing and cannot
				// change the stored one.
				if (GlobalSettings.instance.globalVisibility == GlobalSettings.GlobalVisibilities.Hide)
				{
					return new ArrayList();
				}
				return GlobalSettings.instance.items;
			}
		}
		// the index-th icon's cell: down the first column, then the next, from the margins of the desktop icons page
		internal static Rectangle GetBounds(int index, Rectangle area)
		{
			GlobalSettings.GlobalItemState itemState = GlobalSettings.instance.state;
			Point margin = AppSettings.Store.Settings.Dock.Margin;
			// Rows per column come from the height left below the margin, at least 1. With height
			// 268 and no margin that is 3, so index 7 is column 2, row 1, at x + 160 and y + 68.
			int rows = Math.Max(1, (area.Height - margin.Y) / GlobalSettings.defaultBounds.Height);
			itemState.column = index / rows;
			itemState.row = index % rows;
			itemState.bounds = GlobalSettings.defaultBounds;
			itemState.bounds.Offset(area.X + margin.X + itemState.column * itemState.bounds.Width, area.Y + margin.Y + itemState.row * itemState.bounds.Height);
			return itemState.bounds;
		}
		// the picture at its size, the name (unless hidden) under it
		internal static void Draw(Graphics g, ExecutableInfo info, Rectangle cell)
		{
			GlobalSettings settings = GlobalSettings.instance;
			// Large when the global size is Large, or when it is Individual and the item itself is
			// large.
			bool large = settings.globalSize == GlobalSettings.GlobalSizes.Large || (settings.globalSize == GlobalSettings.GlobalSizes.Individual && info.IconSize == IconSize.Large);
			int size = large ? GlobalSettings.sizeSetting : GlobalSettings.sizeSetting / 2;
			Image icon = large ? info.LargeIcon : info.SmallIcon;
			if (icon != null)
			{
				// The icon is centred across the cell, 4 pixels from its top, scaled to size.
				g.DrawImage(icon, new Rectangle(cell.X + (cell.Width - size) / 2, cell.Y + 4, size, size), 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, AppSettings.ColorKeyAttributes);
			}
			if (settings.globalNames != GlobalSettings.GlobalNames.Hide)
			{
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				// The name is centred in the rest of the cell, starting 6 pixels below the icon.
				g.DrawString(info.DisplayName, settings.font, GlobalSettings.defaultBrush, new RectangleF(cell.X, cell.Y + size + 6, cell.Width, cell.Height - size - 6), format);
			}
		}
	}
}
