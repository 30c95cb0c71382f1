/*
 * Panel drawing a fixed header, a title with a version line below it, in a 36-pixel strip as wide
 * as the screen. It handles only the paint event.
 */
using eXPerience;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace Shell
{
	public partial class HeaderControl : IShellPanel
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private string title;
		private string subtitle;
		private IShellHost host = null;
		public HeaderControl()
		{
			this.InitializeHeader();
		}
		private void InitializeHeader()
		{
			this.title = "eXPerience";
			this.subtitle = "Version " + AppSettings.Version;
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 36);
			this.clientBounds = new Rectangle(6, 3, this.bounds.Width - 12, 30);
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
				Graphics g = (Graphics)eventObject;
				g.DrawString(this.title, AppSettings.MediumBoldFont, AppSettings.BlackBrush, this.clientBounds.X, this.clientBounds.Y);
				// The version line sits 16 pixels below the title.
				g.DrawString(this.subtitle, AppSettings.SmallFont, AppSettings.BlackBrush, this.clientBounds.X, this.clientBounds.Y + 16);
				return true;
			}
			// Taps and other events are reported as not handled.
			return false;
		}
	}
}
