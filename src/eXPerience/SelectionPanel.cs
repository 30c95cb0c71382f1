using eXPerience;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	public partial class SelectionPanel : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private int selectedIndex = -1;
		public SelectionPanel()
		{
			this.InitializeSelection();
		}
		public class ItemData
		{
			private string text;
			private string parameter = "";
			public ItemData(string text, string parameter)
			{
				this.text = text;
				this.parameter = parameter;
			}
			public override string ToString()
			{
				return this.text;
			}
		}
	}
}
