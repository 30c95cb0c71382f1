using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal class WaitStep : IShellItem
	{
	}
}
