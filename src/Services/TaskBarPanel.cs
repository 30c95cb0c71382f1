/*
 * Two small shell panels built the same way: a taskbar with a start button, and a start menu
 * entry. A tap inside the bounds toggles a flag, each change is reported upward by calling the
 * host's HandleUpdate with the panel itself, and painting reads fresh colors from the theme
 * currently applied.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using eXPerience;
using OpenNETCF.Diagnostics;


namespace Shell
{
	internal partial class TaskBarPanel : IShellPanel, IShellHost, IPaintable
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host;
		private IColorSet colors;
		private FontSchemeStyles fontStyle = FontSchemeStyles.Default;
		private SolidBrush brush;
		private Rectangle drawBounds;
		private bool painted = false;
		private HostWindow hostWindow;
		private int offsetX = 0;
		private int offsetY = 0;
		private Color backColor;
		private Color textColor;
		private bool pressed = false;
		private bool selected = false;
		private Font font1;
		private Font font2;
		private Font font3;
		private Font font4;
		private Font font5;
		private Font font6;
		private Font font7;
		private Font font8;
		private Font font9;
		private Font font10;
		private Font font11;
		private Font font12;
		private Font font13;
		private Font font14;
		private Font font15;
		private Font font16;
	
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
			// With no host attached, invalidation does nothing.
			if (this.host != null)
			{
				this.host.HandleUpdate(this);
			}
		}

		public void ApplyThemeColors()
		{
			// Colors are read from the applied theme at paint time, so a new theme only needs a
			// repaint.
			this.Invalidate();
		}

		// a tap presses or releases the start button
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			switch (eventType)
			{
			// The event object is the Graphics to draw on; the panel paints into its own bounds,
			// not into the caller's area.
			case EventType.ClientPanelAfterPaint:
				this.PaintContent((Graphics)eventObject, this.bounds);
				return true;
			case EventType.ClientPanelMouseDown:
				MouseEventArgs down = (MouseEventArgs)eventObject;
				if (!this.bounds.Contains(down.X, down.Y))
				{
					// Returning false lets the caller offer the tap to another panel.
					return false;
				}
				// Each tap inside flips the state, so a second tap releases the button.
				this.pressed = !this.pressed;
				this.Invalidate();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Repaint and HandleUpdate both pass the request on to this panel's own host, so nested
		/// panels report changes up the chain.
		/// </summary>
		public void Repaint(object sender)
		{
			this.Invalidate();
		}

		public void HandleUpdate(object sender)
		{
			this.Invalidate();
		}

		// the bar's body with the start button at its left, in the active theme
		public void PaintContent(Graphics g, Rectangle RotatedArea)
		{
			IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
			// A brush is made for each paint and disposed at the end. The local colors and brush
			// hide the fields of the same names.
			SolidBrush brush = new SolidBrush(colors[ThemeColors.TaskBarBody]);
			g.FillRectangle(brush, RotatedArea);
			brush.Color = colors[this.pressed ? ThemeColors.TaskBarUnderline : ThemeColors.StartButton];
			// A 44-pixel strip at the left edge is the start button; while pressed, it takes the
			// underline color.
			g.FillRectangle(brush, RotatedArea.X, RotatedArea.Y, 44, RotatedArea.Height);
			brush.Color = colors[ThemeColors.StartButtonText];
			g.DrawString("start", AppSettings.SmallBoldFont, brush, RotatedArea.X + 6, RotatedArea.Y + 2);
			brush.Dispose();
		}
	}

	public partial class StartMenuItem : IShellPanel, IShellHost, IPaintable
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host;
		private INamedColorMap colors;
		/// <summary>
		/// The text drawn by PaintContent; null until assigned.
		/// </summary>
		private string key = null;
		private Rectangle drawBounds;
		private bool painted = false;
		private SolidBrush brush;
		private HostWindow hostWindow;
		private int offsetX = 0;
		private int offsetY = 0;
		private Color backColor;
		private Color textColor;
		private bool pressed = false;
		private bool selected = false;
		private Font font1;
		private Font font2;
		private Font font3;
		private Font font4;
		private Font font5;
		private Font font6;
		private Font font7;
		private Font font8;
		private Font font9;
		private Font font10;
		private Hashtable images;
	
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

		// a tap selects the entry or drops the selection
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			switch (eventType)
			{
			case EventType.ClientPanelAfterPaint:
				this.PaintContent((Graphics)eventObject, this.bounds);
				return true;
			case EventType.ClientPanelMouseDown:
				MouseEventArgs down = (MouseEventArgs)eventObject;
				if (!this.bounds.Contains(down.X, down.Y))
				{
					return false;
				}
				// Each tap inside toggles only this entry's selection.
				this.selected = !this.selected;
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

		// the entry's text (key) in the start menu colors of the active theme
		public void PaintContent(Graphics g, Rectangle RotatedArea)
		{
			IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
			// Selected entries use the popup's selection colors; others use the left column
			// colors.
			SolidBrush brush = new SolidBrush(colors[this.selected ? ThemeColors.StartPopupSelectedBackground1 : ThemeColors.StartPopupLeft]);
			g.FillRectangle(brush, RotatedArea);
			brush.Color = colors[this.selected ? ThemeColors.StartPopupSelectedText1 : ThemeColors.StartPopupTextGroup2];
			// Draws key, the entry text, inset by 4 and 3 pixels.
			g.DrawString(this.key, AppSettings.SmallFont, brush, RotatedArea.X + 4, RotatedArea.Y + 3);
			brush.Dispose();
		}
	}

	
}
