/*
 * Panel with a framed text line. TextChanged from the item copies the item's text, and a tap
 * inside the box moves the current text to lastSearch and clears it. While the current text is
 * empty, the box shows lastSearch.
 */
using eXPerience;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class SearchBox : IShellPanel
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private string searchText = "";
		private string lastSearch = "";
		public SearchBox()
		{
			this.InitializeSearch();
		}
		private void InitializeSearch()
		{
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 24);
			this.clientBounds = new Rectangle(4, 3, this.bounds.Width - 8, 18);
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
				g.DrawRectangle(AppSettings.BlackPen, this.clientBounds);
				// An empty current text falls back to the last cleared one.
				g.DrawString(this.searchText.Length > 0 ? this.searchText : this.lastSearch, AppSettings.SmallFont, AppSettings.BlackBrush, this.clientBounds.X + 2, this.clientBounds.Y + 2);
				return true;
			}
			if (eventType == EventType.TextChanged)
			{
				this.searchText = item.Text;
			}
			else if (eventType == EventType.ClientPanelMouseDown && this.clientBounds.Contains(((MouseEventArgs)eventObject).X, ((MouseEventArgs)eventObject).Y))
			{
				// A tap with empty text also empties lastSearch, so the box goes blank.
				this.lastSearch = this.searchText;
				this.searchText = "";
			}
			else
			{
				// Other events and taps outside the box are not handled.
				return false;
			}
			this.Invalidate();
			return true;
		}
	}
}
