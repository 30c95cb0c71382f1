using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class LabelPanel : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private int textX;
		private int textY;
		private int textWidth;
		private Color textColor;
		private Font font;
		private int lineHeight;
		private int lineCount;
		private IShellHost host = null;
		public LabelPanel()
		{
			this.InitializeLabel();
			this.InitializeFont();
		}
	}
}
