using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	/// <summary>
	/// About page. Reset, Initialize and Release are empty since it keeps no state, but it is
	/// listed among the modules like the others.
	/// </summary>
	internal class WaitStep : IShellItem
	{
		public string DisplayName
		{
			get { return "About"; }
		}
		public string GetModuleKey()
		{
			return "About";
		}
		public void Reset()
		{
		}
		// Its page names the product and its version; it has no values of its own.
		public void HandleSettingsEvent(Control sender, EventType eventType, object eventObject)
		{
			if (eventType == EventType.AfterDialogInit)
			{
				SettingsForm.Instance.noteLabel.Text = AppSettings.ProductName + " " + AppSettings.Version;
				SettingsForm.Instance.noteLabel.Visible = true;
			}
		}
		public void Initialize()
		{
		}
		public void Release()
		{
		}
	}
}
