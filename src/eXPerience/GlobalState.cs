/*
 * Singleton that hosts Today items on the desktop. Add keeps each item by name, in the order
 * added, and starts a one-second timer. Each tick rereads the Today settings key, styles each
 * item's PluginHost from global or per-item values, places the host on the desktop, and stacks the
 * visible ones down the work area. Clear stops the timer, then unloads and disposes every host.
 */
using eXPerience;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class GlobalState
	{
		internal enum GlobalBackColor
		{
			Individual,
			All
		}
		internal enum GlobalBorderStyles
		{
			Individual,
			All
		}
		internal enum GlobalTextColor
		{
			Individual,
			All
		}
		internal enum GlobalVisibilities
		{
			Hide,
			Show
		}
		private GlobalBorderStyles globalBorderStyle = GlobalBorderStyles.Individual;
		private PluginBorderStyles borderStyle = PluginBorderStyles.Normal;
		private GlobalVisibilities globalVisibility = GlobalVisibilities.Show;
		private GlobalBackColor globalBackColor = GlobalBackColor.Individual;
		private GlobalTextColor globalTextColor = GlobalTextColor.Individual;
		private Color backColor = Color.Black;
		private Color textColor = Color.Black;
		private static readonly GlobalState instance = new GlobalState();
		private Hashtable items;
		private Hashtable visibilities;
		private Hashtable borderStyles;
		private ArrayList order;
		private Timer refreshTimer = new Timer();
		private GlobalState()
		{
			this.items = new Hashtable();
			this.borderStyles = new Hashtable();
			this.visibilities = new Hashtable();
			this.order = new ArrayList();
			this.refreshTimer.Interval = 1000;
			this.refreshTimer.Tick += new EventHandler(this.OnRefreshTick);
		}
		internal static GlobalState Instance
		{
			get
			{
				return GlobalState.instance;
			}
		}
		// a hosted Today item, after those already there; the timer keeps them refreshed
		internal void Add(TodayListItem item)
		{
			// A name added twice replaces the table entry but appears twice in the order, so that
			// item is laid out at both positions.
			this.items[item.ToString()] = item;
			this.order.Add(item.ToString());
			this.refreshTimer.Enabled = true;
		}
		internal void Clear()
		{
			this.refreshTimer.Enabled = false;
			foreach (TodayListItem item in this.items.Values)
			{
				item.Host.Unload();
				item.Host.Dispose();
			}
			this.items.Clear();
			this.order.Clear();
		}
		// the desktop less the taskbar (when shown)
		internal static Rectangle GetWorkArea()
		{
			Control bar = AppSettings.Store.Desktop.Taskbar;
			Rectangle area = AppSettings.Store.Desktop.ClientRectangle;
			if (!bar.Visible)
			{
				return area;
			}
			// A bar wider than it is tall lies across the screen and takes its height from the
			// area; on a 240x320 screen with a 26-high bar at the bottom, the area is (0, 0, 240,
			// 294).
			if (bar.Width >= bar.Height)
			{
				area.Height -= bar.Height;
				// A top bar slid out by AutoHide has a negative Top, which <= 0 still counts as
				// the top; the area then starts at the bar's bottom.
				area.Y = bar.Top <= 0 ? bar.Bottom : 0;
			}
			else
			{
				// A side bar takes its width, and the area starts right of it when it sits at the
				// left edge.
				area.Width -= bar.Width;
				area.X = bar.Left <= 0 ? bar.Right : 0;
			}
			return area;
		}
		// reloads the global values (key Today of the settings) and each item's own (its subkey), and lays the
		// items out one under the other in their order, the hidden ones left out
		internal void OnRefreshTick(object sender, EventArgs e)
		{
			RegistryKey key = AppSettings.OpenSettingsKey().CreateSubKey("Today");
			this.globalBackColor = (GlobalBackColor)(int)key.GetValue("GlobalBackColor", 0);
			this.globalTextColor = (GlobalTextColor)(int)key.GetValue("GlobalTextColor", 0);
			this.globalBorderStyle = (GlobalBorderStyles)(int)key.GetValue("GlobalBorderStyle", 0);
			this.globalVisibility = (GlobalVisibilities)(int)key.GetValue("GlobalVisibility", 1);
			this.backColor = Color.FromArgb((int)key.GetValue("BackColor", Color.White.ToArgb()));
			this.textColor = Color.FromArgb((int)key.GetValue("TextColor", Color.Black.ToArgb()));
			this.borderStyle = (PluginBorderStyles)(int)key.GetValue("BorderStyle", 0);
			SplashHost desktop = AppSettings.Store.Desktop;
			Rectangle area = GlobalState.GetWorkArea();
			int top = area.Top;
			foreach (string name in this.order)
			{
				TodayListItem item = (TodayListItem)this.items[name];
				PluginHost host = item.Host;
				RegistryKey itemKey = key.CreateSubKey(name);
				object back = itemKey.GetValue("BackColor");
				object text = itemKey.GetValue("TextColor");
				// A colour comes from the item's subkey unless it has none or the global setting
				// applies one to all; the border comes from the item unless the global border
				// applies.
				host.SetStyle(back == null || this.globalBackColor == GlobalBackColor.All ? this.backColor : Color.FromArgb((int)back), text == null || this.globalTextColor == GlobalTextColor.All ? this.textColor : Color.FromArgb((int)text), this.globalBorderStyle == GlobalBorderStyles.All ? this.borderStyle : (PluginBorderStyles)(int)itemKey.GetValue("BorderStyle", 0));
				// Shown only when items are globally shown and the item's Visible value is not 0;
				// it defaults to 1.
				bool visible = this.globalVisibility == GlobalVisibilities.Show && (int)itemKey.GetValue("Visible", 1) != 0;
				itemKey.Close();
				// The host is added to the desktop once, on the first tick that sees it.
				if (host.Parent != desktop)
				{
					desktop.Controls.Add(host);
				}
				host.Visible = visible;
				// Hidden items get empty bounds and take no room in the stack.
				Rectangle bounds = visible ? new Rectangle(area.Left, top, area.Width, host.Height) : Rectangle.Empty;
				// The desktop is repainted only when an item's bounds change, not on every tick.
				if (bounds != item.Bounds)
				{
					item.Bounds = bounds;
					desktop.Invalidate();
				}
				if (visible)
				{
					host.Bounds = bounds;
					// The next visible item goes right under this one, using the height its host
					// reported.
					top += host.Height;
				}
			}
			key.Close();
		}
	}
}
