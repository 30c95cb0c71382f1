/*
 * A theme's colors, addressed by ThemeColors or by raw index, so code can step through consecutive
 * colors with integer offsets.
 */
using System.Drawing;
using eXPerience;

namespace Shell
{
	internal interface IColorSet: IColorSetBase
	{
		Color this[ThemeColors clr] { get; set; }
		Color this[int clrIndex] { get; set; }

		void Clone(IColorSet target);
		void Clone(Color color);
		void SetBackColor(Color color);
		void SetTextColor(Color color);
		void SetBorderColor(Color color);
		void SetHighlightColor(Color color);
	}
}
