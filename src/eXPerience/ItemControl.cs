using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ItemControl : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private string itemName;
		private string itemPath;
		private string libraryName;
		private string settingsKey;
		private string typeName;
		private bool isSelected;
		private bool isEnabled;
		private Color backColor;
		private bool useBackColor;
		private Color textColor;
		private bool useTextColor;
		private bool isVisible;
		private string borderStyleName;
		private IShellHost host = null;
		private TodayListItem item = null;
		private PluginHost plugin = null;
		private int lastHeight = -2147483648;
		private bool isLoaded = false;
		public ItemControl()
		{
			this.InitializeItem();
		}
	}
}
