using eXPerience;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class ScheduleControl : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host = null;
		private DateSchedule schedule;
		private int offset1;
		private int offset2;
		private int offset3;
		private int offset4;
		private int offset5;
		private int offset6;
		private int offset7;
		private int offset8;
		private int offset9;
		public ScheduleControl()
		{
			this.InitializeSchedule();
			this.InitializeTimes();
		}
	}
}
