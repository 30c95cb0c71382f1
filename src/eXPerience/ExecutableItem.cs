using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ExecutableItem : IShellPanel, IShellHost, IPaintable
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host;
		private int index;
		private HostWindow hostWindow;
		private bool isPressed;
		private int iconX;
		private int iconY;
		private int textY;
		private Image largeIcon;
		private Image smallIcon;
		private Rectangle iconBounds;
		private Rectangle textBounds;
		private ExecutableInfo info;
		private string path;
		private string parameters;
		private ExecutableTypes type;
		private int iconIndex;
		private string displayName;
		private string largeIconPath;
		private string smallIconPath;
		private int order;
		~ExecutableItem()
		{
			if (this.info == null)
			{
				this.ReleaseIcons();
			}
		}
	}
}
