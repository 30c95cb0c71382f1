/*
 * One-line panel cycling through the settings modules. Construction queues every module from
 * Settings.Modules. Painting shows the head of the queue with its 1-based position, and each tap
 * moves the head to the back. currentIndex counts taps modulo the queue length, so it matches the
 * head's position in the original order.
 */
using eXPerience;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ItemQueueControl : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private ColorPicker colorPicker;
		private Queue pending = new Queue();
		private int currentIndex = -1;
		public ItemQueueControl()
		{
			this.InitializeQueue();
			this.InitializeItems();
			this.colorPicker = new ColorPicker();
		}
		private void InitializeQueue()
		{
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 18);
			this.clientBounds = new Rectangle(4, 2, this.bounds.Width - 8, 14);
		}
		private void InitializeItems()
		{
			foreach (IShellItem module in AppSettings.Store.Settings.Modules)
			{
				this.pending.Enqueue(module);
			}
			this.currentIndex = 0;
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
				if (this.pending.Count > 0)
				{
					((Graphics)eventObject).DrawString((this.currentIndex + 1) + " " + ((IShellItem)this.pending.Peek()).DisplayName, AppSettings.SmallFont, AppSettings.BlackBrush, this.clientBounds.X, this.clientBounds.Y);
				}
				return true;
			}
			// The whole strip, not only the client area, takes taps; an empty queue takes none.
			if (eventType != EventType.ClientPanelMouseDown || this.pending.Count == 0 || !this.bounds.Contains(((MouseEventArgs)eventObject).X, ((MouseEventArgs)eventObject).Y))
			{
				return false;
			}
			this.pending.Enqueue(this.pending.Dequeue());
			// With 11 modules, index 10 wraps to 0 when the first module comes back to the head.
			this.currentIndex = (this.currentIndex + 1) % this.pending.Count;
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
