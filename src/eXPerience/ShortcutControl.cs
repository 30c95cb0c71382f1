using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ShortcutControl : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private int iconSize;
		private Color textColor;
		private int fontSize;
		private Color backColor;
		private int columns;
		private string title;
		private int rows;
		private IShellHost host = null;
		private bool isDirty = false;
		public ShortcutControl()
		{
			this.InitializeLayout();
			this.InitializeStyle();
		}
	}
}
