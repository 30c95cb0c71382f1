using eXPerience;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ConfigPanel : IShellPanel
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private ReloadSchedule schedule;
		private int offset1;
		private int offset2;
		private int offset3;
		private int offset4;
		private int offset5;
		private int offset6;
		private int offset7;
		private int offset8;
		private int offset9;
		private int offset10;
		private int offset11;
		private int offset12;
		public ConfigPanel()
		{
			this.InitializeBounds();
			this.InitializeConfig();
		}
		private void InitializeBounds()
		{
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 188);
			this.clientBounds = new Rectangle(4, 18, this.bounds.Width - 8, 168);
		}
		private void InitializeConfig()
		{
			this.schedule = new ReloadSchedule();
			this.offset1 = this.clientBounds.Y;
			this.offset2 = this.offset1 + 14;
			this.offset3 = this.offset2 + 14;
			this.offset4 = this.offset3 + 14;
			this.offset5 = this.offset4 + 14;
			this.offset6 = this.offset5 + 14;
			this.offset7 = this.offset6 + 14;
			this.offset8 = this.offset7 + 14;
			this.offset9 = this.offset8 + 14;
			this.offset10 = this.offset9 + 14;
			this.offset11 = this.offset10 + 14;
			this.offset12 = this.offset11 + 14;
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
		public void ClientPanel_ColorScheme_Loaded()
		{
			this.Invalidate();
		}
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			if (eventType == EventType.ClientPanelAfterPaint)
			{
				int[] rows = new int[] { this.offset1, this.offset2, this.offset3, this.offset4, this.offset5, this.offset6, this.offset7, this.offset8, this.offset9, this.offset10, this.offset11, this.offset12 };
				for (int i = 0; i < rows.Length; i++)
				{
					((Graphics)eventObject).DrawString(((ReloadSchedule.ReloadIntervals)i).ToString(), AppSettings.SmallFont, (int)this.schedule.Interval == i ? AppSettings.HighlightBrush : AppSettings.BlackBrush, this.clientBounds.X, rows[i]);
				}
				return true;
			}
			MouseEventArgs e = eventObject as MouseEventArgs;
			if (eventType != EventType.ClientPanelMouseDown || !this.clientBounds.Contains(e.X, e.Y))
			{
				return false;
			}
			this.schedule.Interval = (ReloadSchedule.ReloadIntervals)((e.Y - this.offset1) / (this.offset2 - this.offset1));
			this.Invalidate();
			return true;
		}
	}
}
