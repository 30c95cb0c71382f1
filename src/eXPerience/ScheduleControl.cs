using eXPerience;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ScheduleControl : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private DateSchedule schedule;
		private int offset1;
		private int offset2;
		private int offset3;
		private int offset4;
		private int offset5;
		private int offset6;
		private int offset7;
		private int offset8;
		private int offset9;
		public ScheduleControl()
		{
			this.InitializeSchedule();
			this.InitializeTimes();
		}
		private void InitializeSchedule()
		{
			this.schedule = new DateSchedule();
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 46);
			this.clientBounds = new Rectangle(4, 2, this.bounds.Width - 8, 42);
		}
		private void InitializeTimes()
		{
			int width = this.clientBounds.Width / 7;
			this.offset1 = this.clientBounds.X;
			this.offset2 = this.offset1 + width;
			this.offset3 = this.offset2 + width;
			this.offset4 = this.offset3 + width;
			this.offset5 = this.offset4 + width;
			this.offset6 = this.offset5 + width;
			this.offset7 = this.offset6 + width;
			this.offset8 = this.clientBounds.Y;
			this.offset9 = this.offset8 + 22;
			this.schedule.NextRun = DateTime.Today;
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
			int[] days = new int[] { this.offset1, this.offset2, this.offset3, this.offset4, this.offset5, this.offset6, this.offset7 };
			DateTime next = this.schedule.NextRun;
			if (eventType == EventType.ClientPanelAfterPaint)
			{
				Graphics g = (Graphics)eventObject;
				for (int i = 0; i < days.Length; i++)
				{
					g.DrawString(((DayOfWeek)i).ToString().Substring(0, 3), AppSettings.SmallFont, (int)next.DayOfWeek == i ? AppSettings.HighlightBrush : AppSettings.BlackBrush, days[i], this.offset8);
				}
				g.DrawString(next.ToString(), AppSettings.SmallFont, AppSettings.BlackBrush, this.offset1, this.offset9);
				return true;
			}
			MouseEventArgs e = eventObject as MouseEventArgs;
			if (eventType != EventType.ClientPanelMouseDown || !this.clientBounds.Contains(e.X, e.Y))
			{
				return false;
			}
			this.schedule.NextRun = next.AddDays(Math.Min((e.X - this.offset1) / (this.offset2 - this.offset1), 6) - (int)next.DayOfWeek);
			this.Invalidate();
			return true;
		}
		public void ExNETController_EventHandler_OnTaskBarThemeItemChanged(object sender)
		{
			this.ClientPanel_ColorScheme_Loaded();
		}
		public void HandleUpdate(object sender)
		{
			this.Invalidate();
		}
	}
}
