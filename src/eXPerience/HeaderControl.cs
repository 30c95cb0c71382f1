using eXPerience;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace Shell
{
	public partial class HeaderControl : IShellPanel
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private string title;
		private string subtitle;
		private IShellHost host = null;
		public HeaderControl()
		{
			this.InitializeHeader();
		}
	}
}
