/*
 * Holds one schedule's settings: the kind of interval, the next run time and related fields.
 * ConfigPanel picks the interval and ScheduleControl sets NextRun; only these two and the name,
 * through ToString, are exposed. The icon is disposed in the finalizer.
 */
using eXPerience;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace Shell
{
	internal class ReloadSchedule
	{
		/// <summary>
		/// Order matters: ConfigPanel shows value i in row i, by its name.
		/// </summary>
		internal enum ReloadIntervals
		{
			AtStartup,
			Yearly,
			Monthly,
			Weekly,
			Daily,
			Hourly,
			Minute,
			Custom,
			DailyForDate,
			HourlyForDate,
			MinuteForDate,
			CustomForDate
		}
		private string name = "";
		/// <summary>
		/// Stays at DateTime.MaxValue until NextRun is set.
		/// </summary>
		private DateTime nextRun = DateTime.MaxValue;
		private ReloadIntervals interval = ReloadIntervals.Yearly;
		private ArrayList actions = new ArrayList();
		private int intervalDays = 0;
		private int intervalHours = 0;
		private int intervalMinutes = 0;
		private int intervalSeconds = 0;
		private Image icon = null;
		private int iconIndex = -1;
		private string command = "";
		/// <summary>
		/// The file name is joined to the Windows folder with the platform's directory separator.
		/// </summary>
		private readonly string taskFile = string.Concat(new object[]
		{
			AppSettings.WindowsPath,
			Path.DirectorySeparatorChar,
			"eXPerience.tsk"
		});
		private DayOfWeek dayOfWeek = DayOfWeek.Sunday;
		~ReloadSchedule()
		{
			if (this.icon != null)
			{
				this.icon.Dispose();
			}
		}
		public override string ToString()
		{
			return this.name;
		}
		internal ReloadIntervals Interval
		{
			get { return this.interval; }
			set { this.interval = value; }
		}
		internal DateTime NextRun
		{
			get { return this.nextRun; }
			set { this.nextRun = value; }
		}
	}
}
