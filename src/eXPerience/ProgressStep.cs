/*
 * Settings module holding one flag, SetupDone. Initialize reads it as nonzero, and OK saves it
 * back as 1 or 0; nothing in this module changes it.
 */
using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal class ProgressStep : IShellItem
	{
		private bool isDone = false;
		public ProgressStep()
		{
		}
		public string DisplayName
		{
			get { return "Startup"; }
		}
		public string GetModuleKey()
		{
			return "Startup";
		}
		public void Reset()
		{
			this.Initialize();
		}
		public void HandleSettingsEvent(Control sender, EventType eventType, object eventObject)
		{
			switch (eventType)
			{
			case EventType.OnDialogClose:
				SettingsForm.SaveValues(eventObject, "SetupDone", this.isDone);
				return;
			}
		}
		public void Initialize()
		{
			this.isDone = SettingsForm.LoadNumber("SetupDone", 0) != 0;
		}
		public void Release()
		{
		}
	}
}
