using eXPerience;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ItemQueueControl : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private ColorPicker colorPicker;
		private Queue pending = new Queue();
		private int currentIndex = -1;
		public ItemQueueControl()
		{
			this.InitializeQueue();
			this.InitializeItems();
			this.colorPicker = new ColorPicker();
		}
	}
}
