/*
 * Panel listing the twelve ReloadSchedule intervals, one 14-pixel row each, with the schedule's
 * current interval highlighted. A tap selects the interval of the row under it. The row positions
 * are computed once, in InitializeConfig, and used both for drawing and for mapping taps.
 */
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
		private int atStartupY;
		private int yearlyY;
		private int monthlyY;
		private int weeklyY;
		private int dailyY;
		private int hourlyY;
		private int minuteY;
		private int customY;
		private int dailyForDateY;
		private int hourlyForDateY;
		private int minuteForDateY;
		private int customForDateY;
		public ConfigPanel()
		{
			this.InitializeBounds();
			this.InitializeConfig();
		}
		private void InitializeBounds()
		{
			// The client area starts at 18 and is 168 high, exactly twelve rows of 14 pixels.
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 188);
			this.clientBounds = new Rectangle(4, 18, this.bounds.Width - 8, 168);
		}
		private void InitializeConfig()
		{
			this.schedule = new ReloadSchedule();
			// The rows are fixed offsets from the client top, 14 pixels apart, in the same order
			// as the ReloadIntervals values.
			this.atStartupY = this.clientBounds.Y;
			this.yearlyY = this.atStartupY + 14;
			this.monthlyY = this.yearlyY + 14;
			this.weeklyY = this.monthlyY + 14;
			this.dailyY = this.weeklyY + 14;
			this.hourlyY = this.dailyY + 14;
			this.minuteY = this.hourlyY + 14;
			this.customY = this.minuteY + 14;
			this.dailyForDateY = this.customY + 14;
			this.hourlyForDateY = this.dailyForDateY + 14;
			this.minuteForDateY = this.hourlyForDateY + 14;
			this.customForDateY = this.minuteForDateY + 14;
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
				int[] rows = new int[] { this.atStartupY, this.yearlyY, this.monthlyY, this.weeklyY, this.dailyY, this.hourlyY, this.minuteY, this.customY, this.dailyForDateY, this.hourlyForDateY, this.minuteForDateY, this.customForDateY };
				// Row i shows the name of interval value i, so the enum's order decides each row's
				// meaning.
				for (int i = 0; i < rows.Length; i++)
				{
					((Graphics)eventObject).DrawString(((ReloadSchedule.ReloadIntervals)i).ToString(), AppSettings.SmallFont, (int)this.schedule.Interval == i ? AppSettings.HighlightBrush : AppSettings.BlackBrush, this.clientBounds.X, rows[i]);
				}
				return true;
			}
			// For events that are not mouse events, e is null; the check below tests the event
			// type first, so e is only read for a mouse down.
			MouseEventArgs e = eventObject as MouseEventArgs;
			if (eventType != EventType.ClientPanelMouseDown || !this.clientBounds.Contains(e.X, e.Y))
			{
				return false;
			}
			// The row is the offset from the first row divided by the 14-pixel pitch: a tap at y
			// 50 gives 32/14 = 2, which is Monthly. The containment check keeps the result between
			// 0 and 11.
			this.schedule.Interval = (ReloadSchedule.ReloadIntervals)((e.Y - this.atStartupY) / (this.yearlyY - this.atStartupY));
			this.Invalidate();
			return true;
		}
	}
}
