/*
 * Panel titled Fast Links showing the shell's fast links as a grid of 48-pixel cells, two rows,
 * each an icon with its name below; a tap launches the link. The number of columns comes from the
 * client width. HandleUpdate marks the layout dirty so the next paint computes it again, and
 * ApplyThemeColors takes the dialog body and background colours.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ShortcutControl : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private int iconSize;
		private Color textColor;
		private int fontSize;
		private Color backColor;
		private int columns;
		private string title;
		private int rows;
		private IShellHost host = null;
		private bool isDirty = false;
		public ShortcutControl()
		{
			this.InitializeLayout();
			this.InitializeStyle();
		}
		private void InitializeLayout()
		{
			this.iconSize = 32;
			this.rows = 2;
			this.title = "Fast Links";
			// On a 240-wide screen the panel is 114 high and the client area 232 wide, giving
			// 232/48 = 4 columns and room for 8 links.
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 18 + this.rows * (this.iconSize + 16));
			this.clientBounds = new Rectangle(4, 18, this.bounds.Width - 8, this.rows * (this.iconSize + 16));
			this.columns = this.clientBounds.Width / (this.iconSize + 16);
		}
		private void InitializeStyle()
		{
			this.fontSize = 7;
			this.textColor = Color.Black;
			this.backColor = Color.White;
		}
		private Rectangle Cell(int index)
		{
			int size = this.iconSize + 16;
			// Cells fill row by row: with 4 columns, index 5 is column 1, row 1, at (52, 66).
			return new Rectangle(this.clientBounds.X + index % this.columns * size, this.clientBounds.Y + index / this.columns * size, size, size);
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
			this.textColor = AppSettings.Store.Settings.ColorThemes.AppliedColors[ThemeColors.DialogBodyText];
			this.backColor = AppSettings.Store.Settings.ColorThemes.AppliedColors[ThemeColors.DialogBackground];
			this.Invalidate();
		}
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			ArrayList links = AppSettings.Store.Settings.FastLinks.Links;
			// Links beyond the grid's capacity are neither drawn nor tappable.
			int count = System.Math.Min(links.Count, this.columns * this.rows);
			if (eventType == EventType.ClientPanelAfterPaint)
			{
				Graphics g = (Graphics)eventObject;
				SolidBrush brush = new SolidBrush(this.backColor);
				// A font is made for each paint and disposed at the end.
				Font font = new Font("Tahoma", this.fontSize, FontStyle.Regular);
				if (this.isDirty)
				{
					this.InitializeLayout();
					this.isDirty = false;
				}
				g.FillRectangle(brush, this.bounds);
				brush.Color = this.textColor;
				g.DrawString(this.title, font, brush, 4, 2);
				for (int i = 0; i < count; i++)
				{
					Rectangle cell = this.Cell(i);
					// The icon is drawn at its own size in the cell's top left, with the name
					// under it.
					g.DrawImage(((ExecutableInfo)links[i]).LargeIcon, cell.X, cell.Y);
					g.DrawString(((ExecutableInfo)links[i]).DisplayName, font, brush, cell.X, cell.Y + this.iconSize);
				}
				font.Dispose();
				brush.Dispose();
				return true;
			}
			if (eventType != EventType.ClientPanelMouseDown)
			{
				return false;
			}
			MouseEventArgs e = (MouseEventArgs)eventObject;
			for (int i = 0; i < count; i++)
			{
				if (this.Cell(i).Contains(e.X, e.Y))
				{
					((ExecutableInfo)links[i]).Execute();
					return true;
				}
			}
			return false;
		}
		public void Repaint(object sender)
		{
			this.ApplyThemeColors();
		}
		public void HandleUpdate(object sender)
		{
			// Marks the layout for recomputing at the next paint.
			this.isDirty = true;
			this.Invalidate();
		}
	}
}
