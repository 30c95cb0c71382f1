using System.Drawing;
namespace Shell
{
	internal interface IPaintable
	{
		void Paint_Dialog_Plugin_OwnerDraw(Graphics g, Rectangle RotatedArea);
	}
}
