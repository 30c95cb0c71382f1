using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class TaskbarLayout : IPaintable
	{
		private Rectangle layoutBounds;
		private WindowInfo[] windowInfos;
		private Rectangle[] buttonBounds;
		private Rectangle[] iconBounds;
		private HostWindow hostWindow;
		internal static Size largeIconSize;
		internal static Size smallIconSize;
		public TaskbarLayout(TaskbarForm taskbar)
		{
			this.InitializeData();
			this.layoutBounds = default(Rectangle);
			this.windowInfos = null;
			this.buttonBounds = null;
			this.iconBounds = null;
			this.hostWindow = new HostWindow(taskbar, this);
		}
	}
}
