/*
 * Draws its content into a given rectangle of a graphics surface.
 */
using System.Drawing;
namespace Shell
{
	internal interface IPaintable
	{
		void PaintContent(Graphics g, Rectangle RotatedArea);
	}
}
