/*
 * Panel showing one ExecutableInfo as a tappable cell. It paints through a HostWindow made on
 * first paint and is highlighted while pressed. It launches the item when a press that began
 * inside the cell also ends inside it. Invalidate clears the cached image before asking the host
 * to redraw, so a change of pressed state shows at the next paint.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ExecutableItem : IShellPanel, IShellHost, IPaintable
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host;
		private int index;
		private HostWindow hostWindow;
		private bool isPressed;
		private int iconX;
		private int iconY;
		private int textY;
		private Image largeIcon;
		private Image smallIcon;
		private Rectangle iconBounds;
		private Rectangle textBounds;
		private ExecutableInfo info;
		private string path;
		private string parameters;
		private ExecutableTypes type;
		private int iconIndex;
		private string displayName;
		private string largeIconPath;
		private string smallIconPath;
		private int order;
		~ExecutableItem()
		{
			if (this.info == null)
			{
				this.ReleaseIcons();
			}
		}
		private void ReleaseIcons()
		{
			if (this.largeIcon != null)
			{
				this.largeIcon.Dispose();
			}
			if (this.smallIcon != null)
			{
				this.smallIcon.Dispose();
			}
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
			if (this.hostWindow != null)
			{
				this.hostWindow.CachedImage = null;
			}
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
				if (this.hostWindow == null)
				{
					// Made on first paint because only then is the drawing control known.
					this.hostWindow = new HostWindow((OwnerDrawnControl)item, this);
				}
				this.hostWindow.Draw((Graphics)eventObject, this.bounds);
				return true;
			}
			if (eventType != EventType.ClientPanelMouseDown && eventType != EventType.MouseUp)
			{
				return false;
			}
			MouseEventArgs e = (MouseEventArgs)eventObject;
			bool inside = this.bounds.Contains(e.X, e.Y);
			// A launch needs a mouse up inside the cell after a mouse down inside it.
			if (eventType == EventType.MouseUp && this.isPressed && inside)
			{
				this.info.Execute();
			}
			// Any mouse up clears the pressed state; a mouse down sets it only inside the cell.
			this.isPressed = eventType == EventType.ClientPanelMouseDown && inside;
			this.Invalidate();
			// Taps outside the cell are reported as not handled.
			return inside;
		}
		public void Repaint(object sender)
		{
			this.Invalidate();
		}
		public void HandleUpdate(object sender)
		{
			this.Invalidate();
		}
		public void PaintContent(Graphics g, Rectangle RotatedArea)
		{
			if (this.isPressed)
			{
				// The highlight goes under the icon and name.
				g.FillRectangle(AppSettings.HighlightBrush, RotatedArea);
			}
			GlobalSettings.Draw(g, this.info, RotatedArea);
		}
	}
}
