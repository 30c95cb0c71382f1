/*
 * Panel showing one colour of the applied theme, named by text, as a swatch with its red, green
 * and blue levels. A tap on a level's column raises that level. On each event the colour is found
 * by parsing text into ThemeColors. The new value is written straight into the applied colour set,
 * after which the panel asks its host to redraw.
 */
using eXPerience;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ColorPicker : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private string text = string.Empty;
		private TimerSchedule schedule;
		/// <summary>
		/// X offsets of the three level labels inside the client area; the green and blue offsets
		/// are also the tap boundaries between columns.
		/// </summary>
		private int redColumn = 5;
		private int greenColumn = 57;
		private int blueColumn = 121;
		private int defaultRedColumn = 5;
		private int defaultGreenColumn = 57;
		private int defaultBlueColumn = 121;
		public ColorPicker()
		{
			this.InitializeColors();
		}
		// one ThemeColors value of the active theme (text: its name): its swatch, then its red, green and blue columns
		private void InitializeColors()
		{
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 44);
			this.clientBounds = new Rectangle(4, 4, this.bounds.Width - 8, 36);
			this.text = ThemeColors.TaskBarBody.ToString();
		}
		public Rectangle Bounds
		{
			get { return this.bounds; }
		}
		public IShellHost Host
		{
			get { return this.host; }
			set { this.host = value; }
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
		// a tap on a column raises that level by 32 (past 255 back round)
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			// Enum.Parse throws when text is not a ThemeColors name; InitializeColors sets it to
			// TaskBarBody.
			ThemeColors picked = (ThemeColors)System.Enum.Parse(typeof(ThemeColors), this.text, false);
			IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
			// The levels are read before the switch, so painting and tapping both use the values
			// as they are now.
			int[] levels = new int[] { colors[picked].R, colors[picked].G, colors[picked].B };
			switch (eventType)
			{
			case EventType.ClientPanelAfterPaint:
				Graphics g = (Graphics)eventObject;
				SolidBrush brush = new SolidBrush(colors[picked]);
				g.FillRectangle(brush, this.clientBounds.X, this.clientBounds.Y, 16, 16);
				g.DrawString(this.text, AppSettings.SmallBoldFont, AppSettings.BlackBrush, this.clientBounds.X + 20, this.clientBounds.Y + 2);
				int y = this.clientBounds.Y + 22;
				g.DrawString("R " + levels[0], AppSettings.SmallFont, AppSettings.BlackBrush, this.clientBounds.X + this.redColumn, y);
				g.DrawString("G " + levels[1], AppSettings.SmallFont, AppSettings.BlackBrush, this.clientBounds.X + this.greenColumn, y);
				g.DrawString("B " + levels[2], AppSettings.SmallFont, AppSettings.BlackBrush, this.clientBounds.X + this.blueColumn, y);
				brush.Dispose();
				return true;
			case EventType.ClientPanelMouseDown:
				MouseEventArgs e = (MouseEventArgs)eventObject;
				// Taps outside the client area are reported as not handled.
				if (!this.clientBounds.Contains(e.X, e.Y))
				{
					return false;
				}
				int x = e.X - this.clientBounds.X;
				// A tap is mapped by its x inside the client area: x 30 is red, x 60 green, x 130
				// blue; the swatch row counts as red.
				int column = x < this.greenColumn ? 0 : x < this.blueColumn ? 1 : 2;
				// The level wraps back past 255: 240 + 32 = 272, which becomes 16.
				levels[column] = (levels[column] + 32) % 256;
				// Color.FromArgb with three levels gives an opaque colour; the change lands in the
				// applied theme at once.
				colors[picked] = Color.FromArgb(levels[0], levels[1], levels[2]);
				this.Invalidate();
				return true;
			}
			return false;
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
