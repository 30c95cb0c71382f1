/*
 * Task manager panel shown in the settings screen. Two tab buttons switch between top-level
 * windows and processes. A list shows the chosen kind with the selected entry and a scroll thumb.
 * Activate and Close (End Process on the processes tab) act on the selected entry. Both lists are
 * captured once at construction; closing an entry rereads or trims its list and the tab counts.
 * All drawing and tap mapping work from rectangles computed in InitializeBounds.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ListSwitcher : IShellPanel
	{
		private const string ApplicationsTitle = "Applications";
		private const string ProcessesTitle = "Processes";
		private Rectangle bounds;
		private Rectangle clientBounds;
		private WindowInfo[] windows;
		private ProcessInfo[] processes;
		private Rectangle listBounds;
		private Rectangle applicationsBounds;
		private Rectangle processesBounds;
		private Rectangle activateBounds;
		private Rectangle closeBounds;
		private int selectedIndex;
		private int scrollOffset;
		private int itemHeight;
		private int visibleCount;
		private string applicationsText;
		private string processesText;
		private IShellHost host = null;
		private bool processesShown = false;
		public ListSwitcher()
		{
			this.InitializeBounds();
			this.InitializeLists();
			this.InitializeTexts();
		}
		private void InitializeBounds()
		{
			Rectangle taskbar = AppSettings.Store.Desktop.Taskbar.Bounds;
			int width = AppSettings.ScreenWidth;
			int height = AppSettings.ScreenHeight;
			// A taskbar as wide as the screen lies across it and takes height; otherwise it takes
			// width.
			if (taskbar.Width == width)
			{
				height -= taskbar.Height;
			}
			else
			{
				width -= taskbar.Width;
			}
			// inside the settings screen's frame, above its Close button's row
			this.bounds = new Rectangle(0, 0, width - 2 * BaseControl.FrameEdge, height - BaseControl.FrameTop - BaseControl.FrameEdge - 30);
			// On a 240x320 screen with a 26-high bar, the panel is 234x243 and the client area is
			// (4, 4, 226, 239).
			this.clientBounds = new Rectangle(4, 4, this.bounds.Width - 8, this.bounds.Height - 4);
			this.itemHeight = 16;
			int half = this.clientBounds.Width / 2;
			// The tabs split the top row in half; with the sizes above they are (4, 4, 113, 20)
			// and (117, 4, 113, 20).
			this.applicationsBounds = new Rectangle(this.clientBounds.X, this.clientBounds.Y, half, this.itemHeight + 4);
			this.processesBounds = new Rectangle(this.clientBounds.X + half, this.clientBounds.Y, this.clientBounds.Width - half, this.itemHeight + 4);
			// The two action buttons share the bottom row; with the sizes above they start at y
			// 221 and are 22 high.
			this.activateBounds = new Rectangle(this.clientBounds.X, this.clientBounds.Bottom - this.itemHeight - 6, half - 2, this.itemHeight + 6);
			this.closeBounds = new Rectangle(this.clientBounds.X + half + 2, this.activateBounds.Y, this.clientBounds.Width - half - 2, this.activateBounds.Height);
			// The list fills the space between the tabs and the buttons: y 26 to 217, 191 high.
			this.listBounds = Rectangle.FromLTRB(this.clientBounds.X, this.applicationsBounds.Bottom + 2, this.clientBounds.Right, this.activateBounds.Top - 4);
			// Whole rows only, after a 1-pixel border each side: (191 - 2)/16 = 11.
			this.visibleCount = (this.listBounds.Height - 2) / this.itemHeight;
		}
		private void InitializeLists()
		{
			this.windows = WindowInfo.GetTopLevelWindows();
			this.processes = ProcessInfo.GetProcesses();
		}
		private void InitializeTexts()
		{
			this.applicationsText = ApplicationsTitle + " (" + this.windows.Length + ")";
			this.processesText = ProcessesTitle + " (" + this.processes.Length + ")";
		}
		private object[] Items
		{
			// Cast to object[] so either list can be drawn and counted the same way.
			get { return this.processesShown ? (object[])this.processes : this.windows; }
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
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			if (eventType == EventType.ClientPanelAfterPaint)
			{
				this.Draw((Graphics)eventObject);
				return true;
			}
			return eventType == EventType.ClientPanelMouseDown && this.Tap(((MouseEventArgs)eventObject).X, ((MouseEventArgs)eventObject).Y);
		}
		private void Draw(Graphics g)
		{
			object[] items = this.Items;
			g.FillRectangle(AppSettings.WhiteBrush, this.bounds);
			this.DrawButton(g, this.applicationsBounds, this.applicationsText, !this.processesShown);
			this.DrawButton(g, this.processesBounds, this.processesText, this.processesShown);
			this.DrawButton(g, this.activateBounds, "Activate", false);
			this.DrawButton(g, this.closeBounds, this.processesShown ? "End Process" : "Close", false);
			g.DrawRectangle(AppSettings.BlackPen, this.listBounds.X, this.listBounds.Y, this.listBounds.Width - 1, this.listBounds.Height - 1);
			// Draws at most visibleCount rows from scrollOffset on, stopping at the end of the
			// list.
			for (int i = 0; i < this.visibleCount && this.scrollOffset + i < items.Length; i++)
			{
				int index = this.scrollOffset + i;
				// Rows stop 10 pixels short of the right edge to leave room for the scroll bar.
				RectangleF row = new RectangleF(this.listBounds.X + 1, this.listBounds.Y + 1 + i * this.itemHeight, this.listBounds.Width - 11, this.itemHeight);
				if (index == this.selectedIndex)
				{
					g.FillRectangle(AppSettings.HighlightBrush, row);
				}
				g.DrawString(items[index].ToString(), AppSettings.SmallFont, index == this.selectedIndex ? AppSettings.WhiteBrush : AppSettings.BlackBrush, row);
			}
			// The bar shows only when there are more entries than rows. With 30 entries, 11 rows,
			// offset 10 and a 189-pixel bar, the thumb starts 63 pixels down and is 69 high.
			if (items.Length > this.visibleCount)
			{
				Rectangle bar = new Rectangle(this.listBounds.Right - 9, this.listBounds.Y + 1, 8, this.listBounds.Height - 2);
				g.FillRectangle(AppSettings.LightGrayBrush, bar);
				g.FillRectangle(AppSettings.GrayBrush, bar.X, bar.Y + bar.Height * this.scrollOffset / items.Length, bar.Width, bar.Height * this.visibleCount / items.Length);
			}
		}
		private void DrawButton(Graphics g, Rectangle area, string text, bool selected)
		{
			g.FillRectangle(selected ? AppSettings.HighlightBrush : AppSettings.SilverBrush, area);
			g.DrawRectangle(AppSettings.BlackPen, area.X, area.Y, area.Width - 1, area.Height - 1);
			g.DrawString(text, AppSettings.SmallBoldFont, selected ? AppSettings.WhiteBrush : AppSettings.BlackBrush, area.X + 4, area.Y + 3);
		}
		private bool Tap(int x, int y)
		{
			int count = this.Items.Length;
			// Computed for every tap but used only when the tap lands on a list row.
			int row = this.scrollOffset + (y - this.listBounds.Y - 1) / this.itemHeight;
			// Switching tabs resets selection and scrolling, because the two lists differ in
			// length.
			if (this.applicationsBounds.Contains(x, y) || this.processesBounds.Contains(x, y))
			{
				this.processesShown = this.processesBounds.Contains(x, y);
				this.selectedIndex = 0;
				this.scrollOffset = 0;
			}
			else if (this.listBounds.Contains(x, y) && x >= this.listBounds.Right - 10 && count > this.visibleCount)
			{
				// A tap on the scroll strip jumps in proportion to its height and is capped so the
				// last page stays full. With 30 entries, a tap 95 pixels down a 191-pixel list
				// gives 95*30/191 = 14, within the cap of 19.
				this.scrollOffset = Math.Min((y - this.listBounds.Y) * count / this.listBounds.Height, count - this.visibleCount);
			}
			else if (this.listBounds.Contains(x, y) && row < count)
			{
				// Taps on empty rows below the last entry are ignored here.
				this.selectedIndex = row;
			}
			else if (this.activateBounds.Contains(x, y) && !this.processesShown && this.selectedIndex < count)
			{
				// Activate works only on the windows tab; the selectedIndex < count test also
				// covers an empty list.
				this.windows[this.selectedIndex].Activate();
			}
			else if (this.closeBounds.Contains(x, y) && this.selectedIndex < count)
			{
				this.Close();
			}
			else
			{
				// Taps elsewhere inside the panel are claimed without change; those outside are
				// not handled.
				return this.bounds.Contains(x, y);
			}
			this.Invalidate();
			return true;
		}
		private void Close()
		{
			if (!this.processesShown)
			{
				// After closing a window the whole window list is read again.
				this.windows[this.selectedIndex].Close();
				this.windows = WindowInfo.GetTopLevelWindows();
			}
			else if (this.processes[this.selectedIndex].Kill())
			{
				ArrayList list = new ArrayList(this.processes);
				list.RemoveAt(this.selectedIndex);
				this.processes = (ProcessInfo[])list.ToArray(typeof(ProcessInfo));
			}
			// The selection goes back to the first entry when it falls past the end.
			if (this.selectedIndex >= this.Items.Length)
			{
				this.selectedIndex = 0;
			}
			// The tab labels are rebuilt so their counts match the lists.
			this.InitializeTexts();
		}
	}
}
