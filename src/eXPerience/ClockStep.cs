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
		public ClockStep()
		{
		}
		public string DisplayName
		{
			get { return "Clock"; }
		}
		public string GetColorSchemeControlKey()
		{
			return "Clock";
		}
		public void Reset()
		{
			this.Initialize();
		}
		public void ExpDialogMod_EventHandler_OnSetFontSchemeStyle(Control sender, EventType eventType, object eventObject)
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
			this.digitCount = SettingsForm.LoadNumber("ClockDigits", 4);
			this.stepSize = SettingsForm.LoadNumber("ClockStep", 1);
			this.isRunning = SettingsForm.LoadNumber("ClockRunning", 1) != 0;
		}
		public void Release()
		{
		}
	}
}
