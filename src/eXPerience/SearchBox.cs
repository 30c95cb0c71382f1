using eXPerience;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class SearchBox : IShellPanel
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private string searchText = "";
		private string lastSearch = "";
		public SearchBox()
		{
			this.InitializeSearch();
		}
	}
}
