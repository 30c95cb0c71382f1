/*
 * Colors looked up by name, with a custom check, reset and merge.
 */
using System.Drawing;

namespace Shell
{
	internal interface INamedColorMap: IColorSetBase
	{
		Color this[string clrName] { get; set; }
		bool IsCustom();
		void Reset();
		void Merge(INamedColorMap target);
	}

}
