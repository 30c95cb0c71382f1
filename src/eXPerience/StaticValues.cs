/*
 * Holds one internal static string, key, for other code in the assembly.
 */
using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	public class StaticValues
	{
		internal static string key = "REPLACE_WITH_KEY";
	}
}
