using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal class DockPanel : IShellItem, IPaintable
	{
		private ShellItem topItem;
		private ShellItem bottomItem;
		private ShellItem leftItem;
		private ShellItem rightItem;
		private int dockX = 0;
		private int dockY = 0;
		private HostWindow hostWindow;
		public DockPanel()
		{
			this.topItem = new ShellItem();
			this.bottomItem = new ShellItem();
			this.leftItem = new ShellItem();
			this.rightItem = new ShellItem();
			this.hostWindow = new HostWindow(SettingsForm.Instance.rootControl, this);
		}
	}
}
