using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal class TodayListItem
	{
		private string name;
		private string path;
		private bool isEnabled;
		private int order;
		private TODAYLISTITEMTYPE type;
		private string libraryPath;
		private bool isSelectable;
		private PluginHost host;
		private bool isLoaded;
		private Rectangle bounds;
		private string options;
		private Color backColor;
		private Color textColor;
		private PluginBorderStyles borderStyle;
		public override string ToString()
		{
			return this.name;
		}
	}
}
