/*
 * Panel for one Today item's options, drawn as three 18-pixel rows: its name, whether it is
 * visible, and its border style. A tap on the second row flips visibility and a tap on the third
 * steps the border style on. Other rows and events are not handled. The values live only in this
 * panel's fields.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ItemControl : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private string itemName;
		private string itemPath;
		private string libraryName;
		private string settingsKey;
		private string typeName;
		private bool isSelected;
		private bool isEnabled;
		private Color backColor;
		private bool useBackColor;
		private Color textColor;
		private bool useTextColor;
		private bool isVisible;
		private string borderStyleName;
		private IShellHost host = null;
		private TodayListItem item = null;
		private PluginHost plugin = null;
		private int lastHeight = int.MinValue;
		private bool isLoaded = false;
		public ItemControl()
		{
			this.InitializeItem();
		}
		private const int RowHeight = 18;
		private void InitializeItem()
		{
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			this.clientBounds = new Rectangle(4, 4, this.bounds.Width - 8, this.bounds.Height - 8);
			this.itemName = "";
			this.borderStyleName = PluginBorderStyles.Normal.ToString();
			this.isVisible = true;
		}
		public Rectangle Bounds
		{
			get
			{
				return this.bounds;
			}
		}
		public IShellHost Host
		{
			get
			{
				return this.host;
			}
			set
			{
				this.host = value;
			}
		}
		public void Invalidate()
		{
			if (this.host != null)
			{
				this.host.HandleUpdate(this);
			}
		}
		public void ApplyThemeColors()
		{
			this.Invalidate();
		}
		// rows: the name, then what a tap changes: visible, border style (the next one)
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			if (eventType == EventType.ClientPanelAfterPaint)
			{
				string[] rows = new string[] { this.itemName, "Visible: " + (this.isVisible ? "yes" : "no"), "Border: " + this.borderStyleName };
				for (int i = 0; i < rows.Length; i++)
				{
					((Graphics)eventObject).DrawString(rows[i], AppSettings.MediumFont, AppSettings.BlackBrush, this.clientBounds.X, this.clientBounds.Y + i * RowHeight);
				}
				return true;
			}
			// Events other than a mouse down count as row 0 and go unhandled. A tap at y 30 gives
			// (30 - 4)/18 = 1, which toggles visibility.
			int row = eventType == EventType.ClientPanelMouseDown ? (((MouseEventArgs)eventObject).Y - this.clientBounds.Y) / RowHeight : 0;
			if (row == 1)
			{
				this.isVisible = !this.isVisible;
			}
			else if (row == 2)
			{
				// The style name is parsed to its value, stepped by 1 modulo 3 and turned back
				// into a name, so it cycles through values 0, 1 and 2.
				this.borderStyleName = ((PluginBorderStyles)(((int)Enum.Parse(typeof(PluginBorderStyles), this.borderStyleName, false) + 1) % 3)).ToString();
			}
			else
			{
				return false;
			}
			this.Invalidate();
			return true;
		}
		public void Repaint(object sender)
		{
			this.Invalidate();
		}
		public void HandleUpdate(object sender)
		{
			this.Invalidate();
		}
	}
}
