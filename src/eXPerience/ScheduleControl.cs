/*
 * Panel showing a week row of three-letter day names, with NextRun's weekday highlighted, and
 * NextRun's date and time below. A tap on a day column moves NextRun to that day in the same
 * Sunday-based week. The column positions are computed once, from a seventh of the client width,
 * and NextRun starts at today.
 */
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
		private int sundayX;
		private int mondayX;
		private int tuesdayX;
		private int wednesdayX;
		private int thursdayX;
		private int fridayX;
		private int saturdayX;
		private int daysY;
		private int dateY;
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
			// On a 240-wide screen the client is 232 wide, so columns are 33 pixels apart, at 4,
			// 37, 70 and so on.
			int width = this.clientBounds.Width / 7;
			this.sundayX = this.clientBounds.X;
			this.mondayX = this.sundayX + width;
			this.tuesdayX = this.mondayX + width;
			this.wednesdayX = this.tuesdayX + width;
			this.thursdayX = this.wednesdayX + width;
			this.fridayX = this.thursdayX + width;
			this.saturdayX = this.fridayX + width;
			this.daysY = this.clientBounds.Y;
			this.dateY = this.daysY + 22;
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
		public void ApplyThemeColors()
		{
			this.Invalidate();
		}
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			int[] days = new int[] { this.sundayX, this.mondayX, this.tuesdayX, this.wednesdayX, this.thursdayX, this.fridayX, this.saturdayX };
			DateTime next = this.schedule.NextRun;
			if (eventType == EventType.ClientPanelAfterPaint)
			{
				Graphics g = (Graphics)eventObject;
				for (int i = 0; i < days.Length; i++)
				{
					// Day i is the English DayOfWeek name, Sunday being 0, cut to three letters.
					g.DrawString(((DayOfWeek)i).ToString().Substring(0, 3), AppSettings.SmallFont, (int)next.DayOfWeek == i ? AppSettings.HighlightBrush : AppSettings.BlackBrush, days[i], this.daysY);
				}
				g.DrawString(next.ToString(), AppSettings.SmallFont, AppSettings.BlackBrush, this.sundayX, this.dateY);
				return true;
			}
			// For events that are not mouse events, e is null; the type check below runs first, so
			// e is only read for a mouse down.
			MouseEventArgs e = eventObject as MouseEventArgs;
			if (eventType != EventType.ClientPanelMouseDown || !this.clientBounds.Contains(e.X, e.Y))
			{
				return false;
			}
			// The tapped column, capped at 6, minus the current weekday gives the days to add. A
			// Wednesday (3) with a tap on column 5 adds 2 days and lands on Friday; the time of
			// day is kept.
			this.schedule.NextRun = next.AddDays(Math.Min((e.X - this.sundayX) / (this.mondayX - this.sundayX), 6) - (int)next.DayOfWeek);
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
