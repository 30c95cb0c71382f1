using eXPerience;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ColorPicker : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private string text = string.Empty;
		private TimerSchedule schedule;
		private int column1 = 5;
		private int column2 = 57;
		private int column3 = 121;
		private int defaultColumn1 = 5;
		private int defaultColumn2 = 57;
		private int defaultColumn3 = 121;
		public ColorPicker()
		{
			this.InitializeColors();
		}
	}
}
