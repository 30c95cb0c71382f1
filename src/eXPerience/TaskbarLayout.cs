/*
 * Draws the taskbar's program buttons. Draw compares the current top-level windows with the last
 * list by handle and title, and drops HostWindow's cached image on any difference. It then draws
 * through the HostWindow it built around itself. PaintContent lays out one button per window and
 * keeps the rectangles, which HandleClick uses to activate the tapped window.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class TaskbarLayout : IPaintable
	{
		private Rectangle layoutBounds;
		private WindowInfo[] windowInfos;
		private Rectangle[] buttonBounds;
		private Rectangle[] iconBounds;
		private HostWindow hostWindow;
		internal static Size largeIconSize;
		internal static Size smallIconSize;
		public TaskbarLayout(TaskbarForm taskbar)
		{
			this.InitializeData();
			this.layoutBounds = default(Rectangle);
			this.windowInfos = null;
			this.buttonBounds = null;
			this.iconBounds = null;
			this.hostWindow = new HostWindow(taskbar, this);
		}
		private void InitializeData()
		{
			int scale = AppSettings.UseSmallIcons ? 2 : 1;
			// Static, so every instance shares the sizes of the last one built.
			TaskbarLayout.smallIconSize = new Size(16 * scale, 16 * scale);
			TaskbarLayout.largeIconSize = new Size(32 * scale, 32 * scale);
		}
		internal Rectangle Bounds
		{
			get
			{
				return this.layoutBounds;
			}
			set
			{
				this.layoutBounds = value;
				this.hostWindow.CachedImage = null;
			}
		}
		// the buttons are drawn again when the running programs changed
		internal void Draw(Graphics g)
		{
			WindowInfo[] windows = WindowInfo.GetTopLevelWindows();
			// Changed on the first call, when the count differs, or when any position has another
			// handle or title.
			bool changed = this.windowInfos == null || this.windowInfos.Length != windows.Length;
			for (int i = 0; !changed && i < windows.Length; i++)
			{
				changed = windows[i].Handle != this.windowInfos[i].Handle || windows[i].ToString() != this.windowInfos[i].ToString();
			}
			if (changed)
			{
				this.windowInfos = windows;
				this.hostWindow.CachedImage = null;
			}
			this.hostWindow.Draw(g, this.layoutBounds);
		}
		internal bool HandleClick(int x, int y)
		{
			// buttonBounds is null until the first PaintContent, and then no tap matches.
			for (int i = 0; this.buttonBounds != null && i < this.buttonBounds.Length; i++)
			{
				if (AppSettings.HitTest(this.buttonBounds[i], x, y))
				{
					// Index i of the last painted buttons matches index i of windowInfos.
					this.windowInfos[i].Activate();
					return true;
				}
			}
			return false;
		}
		// a button per program along the bar: a window sign and the title
		public void PaintContent(Graphics g, Rectangle RotatedArea)
		{
			IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
			Size iconSize = TaskbarLayout.smallIconSize;
			int count = this.windowInfos.Length;
			// The gap is an eighth of the icon: 2 pixels for 16-pixel icons.
			int gap = iconSize.Width / 8;
			bool across = RotatedArea.Width > RotatedArea.Height;
			// Buttons share the length equally but are capped at six icons wide across the bar or
			// two along a vertical one: 72 pixels with 3 windows gives min(24, 96) = 24.
			int length = count == 0 ? 0 : Math.Min((across ? RotatedArea.Width : RotatedArea.Height) / count, iconSize.Width * (across ? 6 : 2));
			this.buttonBounds = new Rectangle[count];
			this.iconBounds = new Rectangle[count];
			SolidBrush brush = new SolidBrush(colors[ThemeColors.ButtonBackground]);
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			for (int i = 0; i < count; i++)
			{
				Rectangle button = across ? new Rectangle(RotatedArea.X + i * length, RotatedArea.Y, length, RotatedArea.Height) : new Rectangle(RotatedArea.X, RotatedArea.Y + i * length, RotatedArea.Width, length);
				this.buttonBounds[i] = button;
				// The drawn button is inset from its tap area, twice as much across the bar.
				button.Inflate(-gap, -gap * 2);
				brush.Color = colors[ThemeColors.ButtonBackground];
				g.FillRectangle(brush, button);
				// The icon square sits a gap from the left, centred vertically.
				this.iconBounds[i] = new Rectangle(button.X + gap, button.Y + (button.Height - iconSize.Height) / 2, iconSize.Width, iconSize.Height);
				Rectangle icon = Rectangle.Inflate(this.iconBounds[i], -gap, -gap);
				brush.Color = colors[ThemeColors.ButtonText];
				g.FillRectangle(brush, icon);
				// The window sign: a coloured square, white inside except for a coloured band
				// along the top.
				g.FillRectangle(AppSettings.WhiteBrush, icon.X + 1, icon.Y + gap + 1, icon.Width - 2, icon.Height - gap - 2);
				string title = this.windowInfos[i].ToString();
				int left = this.iconBounds[i].Right + gap;
				// The title is drawn, unwrapped, only when there is room right of the icon.
				if (left < button.Right)
				{
					g.DrawString(title, AppSettings.SmallFont, brush, new RectangleF(left, button.Y + AppSettings.CenterTextY(g, button.Height, title, AppSettings.SmallFont), button.Right - left, button.Height), format);
				}
			}
			format.Dispose();
			brush.Dispose();
		}
	}
}
