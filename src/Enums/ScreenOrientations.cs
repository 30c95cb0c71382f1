/*
 * Orientation choice: 0 means none selected, followed by portrait, portrait turned 180 degrees,
 * and both landscapes.
 */
#region Using directives


#endregion

namespace eXPerience
{
	internal enum ScreenOrientations
	{
		NoneSelected = 0,
		Portrait = 1,
		Portrait180 = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4
	}
}
