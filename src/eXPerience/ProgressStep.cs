using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal class ProgressStep : IShellItem
	{
		private bool isDone = false;
		public ProgressStep()
		{
		}
	}
}
