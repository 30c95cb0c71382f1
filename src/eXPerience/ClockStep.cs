/*
 * Clock settings module. Initialize loads the digit count, step and running flag, and the settings
 * page edits them and saves them on OK. Format, Step and IsRunning serve the copy taken in
 * Initialize, so what the tray shows changes only when Initialize runs again.
 */
using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal class ClockStep : IShellItem
	{
		private int hours = 0;
		private int stepSize = 1;
		private int minutes = 0;
		private int seconds = 0;
		private int digitCount = 4;
		private int ticks = 0;
		private bool isRunning = true;
		/// <summary>
		/// Snapshot made by Initialize; the tray reads this, not the live fields the page edits.
		/// </summary>
		private ClockStep applied;
		public ClockStep()
		{
		}
		public string DisplayName
		{
			get { return "Clock"; }
		}
		public string GetModuleKey()
		{
			return "Clock";
		}
		public void Reset()
		{
			this.Initialize();
		}
		public void HandleSettingsEvent(Control sender, EventType eventType, object eventObject)
		{
			SettingsForm form = SettingsForm.Instance;
			switch (eventType)
			{
			case EventType.AfterDialogInit:
				form.ShowNumber(form.sizeLabel, "Step (s)", form.numericUpDown1, 1, 60, this.stepSize);
				form.ShowCheck(form.checkBox1, "Clock runs", this.isRunning);
				form.ShowCheck(form.checkBox2, "Seconds", this.digitCount == 6);
				return;
			case EventType.CheckedChanged:
			case EventType.ValueChanged:
				// Either event rereads all three controls, so one change refreshes every field; 6
				// digits means seconds are shown, 4 means they are not.
				this.stepSize = (int)form.numericUpDown1.Value;
				this.isRunning = form.checkBox1.Checked;
				this.digitCount = form.checkBox2.Checked ? 6 : 4;
				return;
			case EventType.OnDialogClose:
				SettingsForm.SaveValues(eventObject, "ClockDigits", this.digitCount, "ClockStep", this.stepSize, "ClockRunning", this.isRunning);
				return;
			}
		}
		public void Initialize()
		{
			// Cleared before cloning so the new copy holds no reference to the previous snapshot.
			this.applied = null;
			this.digitCount = SettingsForm.LoadNumber("ClockDigits", 4);
			this.stepSize = SettingsForm.LoadNumber("ClockStep", 1);
			// SaveValues stores the flag as 1 or 0, so any nonzero value reads as running.
			this.isRunning = SettingsForm.LoadNumber("ClockRunning", 1) != 0;
			this.applied = (ClockStep)base.MemberwiseClone();
		}
		// the tray clock as loaded (not the page's pending values): with seconds or without, its step, running or still
		internal string Format(System.DateTime time)
		{
			return this.applied.digitCount == 6 ? time.ToLongTimeString() : time.ToShortTimeString();
		}
		internal int Step
		{
			get { return this.applied.stepSize; }
		}
		internal bool IsRunning
		{
			get { return this.applied.isRunning; }
		}
		public void Release()
		{
		}
	}
}
