using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ListSwitcher : IShellPanel
	{
		private const string ApplicationsTitle = "Applications";
		private const string ProcessesTitle = "Processes";
		private Rectangle bounds;
		private Rectangle clientBounds;
		private WindowInfo[] windows;
		private ProcessInfo[] processes;
		private Rectangle listBounds;
		private Rectangle applicationsBounds;
		private Rectangle processesBounds;
		private Rectangle activateBounds;
		private Rectangle closeBounds;
		private int selectedIndex;
		private int scrollOffset;
		private int itemHeight;
		private int visibleCount;
		private string applicationsText;
		private string processesText;
		private IShellHost host = null;
		public ListSwitcher()
		{
			this.InitializeBounds();
			this.InitializeLists();
			this.InitializeTexts();
		}
	}
}
