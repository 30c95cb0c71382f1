using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal class ClockStep : IShellItem
	{
		private int hours = 0;
		private int stepSize = 1;
		private int minutes = 0;
		private int seconds = 0;
		private int digitCount = 4;
		private int ticks = 0;
		private bool isRunning = true;
		public ClockStep()
		{
		}
	}
}
