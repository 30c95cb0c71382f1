using eXPerience;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ConfigPanel : IShellPanel
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private ReloadSchedule schedule;
		private int offset1;
		private int offset2;
		private int offset3;
		private int offset4;
		private int offset5;
		private int offset6;
		private int offset7;
		private int offset8;
		private int offset9;
		private int offset10;
		private int offset11;
		private int offset12;
		public ConfigPanel()
		{
			this.InitializeBounds();
			this.InitializeConfig();
		}
	}
}
