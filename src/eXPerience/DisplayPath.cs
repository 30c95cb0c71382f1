/*
 * Wraps a path so that lists show its AppSettings.GetDisplayName text instead of the raw path.
 */
using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal class DisplayPath
	{
		private string path;
		public DisplayPath(string path)
		{
			this.path = path;
		}
		public override string ToString()
		{
			return AppSettings.GetDisplayName(this.path);
		}
	}
}
