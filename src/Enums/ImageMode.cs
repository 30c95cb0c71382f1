/*
 * Image placement: normal, stretched, or centered on both axes or on one.
 */
#region Using directives


#endregion

namespace eXPerience
{
	internal enum ImageMode 
	{
		Normal = 0,
		Stretch = 1,
		Center = 2,
		CenterHorizontal = 3,
		CenterVertical = 4
	}
}
