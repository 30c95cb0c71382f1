/*
 * One Today item read from its registry key: library path, order, enabled flag, type and options,
 * plus the PluginHost that shows it and its bounds on the desktop. Items sort by Order through
 * CompareTo. ToString gives the name, which GlobalState uses as its table key and settings subkey.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal class TodayListItem : IComparable
	{
		private string name;
		private string path;
		private bool isEnabled;
		private int order;
		private TODAYLISTITEMTYPE type;
		private string libraryPath;
		private bool isSelectable;
		private PluginHost host;
		private bool isLoaded;
		private Rectangle bounds;
		private string options;
		private Color backColor;
		private Color textColor;
		private PluginBorderStyles borderStyle;
		// key: the item's entry under HKLM\Software\Microsoft\Today\Items
		internal TodayListItem(RegistryKey key, string name)
		{
			this.name = name;
			this.path = key.Name;
			this.libraryPath = (string)key.GetValue("DLL", "");
			// The casts expect DWORD values; missing ones give order 0, disabled, and the custom
			// type.
			this.order = (int)key.GetValue("Order", 0);
			this.isEnabled = (int)key.GetValue("Enabled", 0) != 0;
			this.type = (TODAYLISTITEMTYPE)(int)key.GetValue("Type", (int)TODAYLISTITEMTYPE.tlitCustom);
			// Options are kept as text; HasOptions is true unless it is "0", which is also the
			// default.
			this.options = key.GetValue("Options", 0).ToString();
		}
		public override string ToString()
		{
			return this.name;
		}
		public int CompareTo(object other)
		{
			// Sorts ascending by Order; items with equal Order compare as equal.
			return this.order.CompareTo(((TodayListItem)other).order);
		}
		internal string LibraryPath
		{
			get
			{
				return this.libraryPath;
			}
		}
		internal TODAYLISTITEMTYPE Type
		{
			get
			{
				return this.type;
			}
		}
		internal bool IsEnabled
		{
			get
			{
				return this.isEnabled;
			}
		}
		internal bool HasOptions
		{
			get
			{
				return this.options != "0";
			}
		}
		internal PluginHost Host
		{
			get
			{
				return this.host;
			}
			set
			{
				this.host = value;
				// Loaded means a host is attached.
				this.isLoaded = value != null;
			}
		}
		internal Rectangle Bounds
		{
			get
			{
				return this.bounds;
			}
			set
			{
				this.bounds = value;
			}
		}
	}
}
