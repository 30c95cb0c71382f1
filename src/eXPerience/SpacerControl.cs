/*
 * Panel drawing a 14-pixel separator strip: its text in small bold dark blue, and a dark blue line
 * along the bottom of the client area. The text starts empty and nothing here sets it, so as shown
 * only the line appears. Only painting is handled.
 */
using eXPerience;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace Shell
{
	public partial class SpacerControl : IShellPanel
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private string text;
		private IShellHost host = null;
		public SpacerControl()
		{
			this.InitializeSpacer();
		}
		private void InitializeSpacer()
		{
			this.text = string.Empty;
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 14);
			this.clientBounds = new Rectangle(4, 0, this.bounds.Width - 8, 14);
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
			if (eventType != EventType.ClientPanelAfterPaint)
			{
				return false;
			}
			Graphics g = (Graphics)eventObject;
			g.DrawString(this.text, AppSettings.SmallBoldFont, AppSettings.DarkBlueBrush, this.clientBounds.X, this.clientBounds.Y);
			// The line runs along the last pixel row of the strip, y 13.
			g.DrawLine(AppSettings.DarkBluePen, this.clientBounds.X, this.clientBounds.Bottom - 1, this.clientBounds.Right, this.clientBounds.Bottom - 1);
			return true;
		}
	}
}
