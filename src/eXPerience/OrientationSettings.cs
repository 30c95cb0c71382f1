using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	public class OrientationSettings : IShellItem
	{
		private ScreenOrientations orientation = ScreenOrientations.NoneSelected;
	}
}
