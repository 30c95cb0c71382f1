/*
 * Panel listing the display names of the settings modules, 16 pixels a row, with the tapped row
 * highlighted. The module list is read from Settings.Modules on every event. ItemData pairs a text
 * to show with a parameter string.
 */
using eXPerience;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	public partial class SelectionPanel : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private int selectedIndex = -1;
		public SelectionPanel()
		{
			this.InitializeSelection();
		}
		public class ItemData
		{
			private string text;
			private string parameter = "";
			public ItemData(string text, string parameter)
			{
				this.text = text;
				this.parameter = parameter;
			}
			public override string ToString()
			{
				return this.text;
			}
		}
		private void InitializeSelection()
		{
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 68);
			this.clientBounds = new Rectangle(4, 2, this.bounds.Width - 8, 64);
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
			IShellItem[] modules = AppSettings.Store.Settings.Modules;
			if (eventType == EventType.ClientPanelAfterPaint)
			{
				// The client area is 64 high, so at most four modules are listed.
				for (int i = 0; i < modules.Length && i < this.clientBounds.Height / 16; i++)
				{
					((Graphics)eventObject).DrawString(modules[i].DisplayName, AppSettings.SmallFont, i == this.selectedIndex ? AppSettings.HighlightBrush : AppSettings.BlackBrush, this.clientBounds.X, this.clientBounds.Y + i * 16);
				}
				return true;
			}
			MouseEventArgs e = eventObject as MouseEventArgs;
			if (eventType != EventType.ClientPanelMouseDown || !this.clientBounds.Contains(e.X, e.Y))
			{
				return false;
			}
			// A tap at y 40 gives (40 - 2)/16 = 2; a tap below the last listed module selects a
			// row that highlights nothing.
			this.selectedIndex = (e.Y - this.clientBounds.Y) / 16;
			this.Invalidate();
			return true;
		}
		public void Repaint(object sender)
		{
			this.ApplyThemeColors();
		}
		public void HandleUpdate(object sender)
		{
			this.Invalidate();
		}
	}
}
