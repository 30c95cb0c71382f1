using eXPerience;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace Shell
{
	public partial class SpacerControl : IShellPanel
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private string text;
		private IShellHost host = null;
		public SpacerControl()
		{
			this.InitializeSpacer();
		}
	}
}
