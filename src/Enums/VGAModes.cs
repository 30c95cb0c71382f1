/*
 * Display density choice: Small is 0 and Standard is 1.
 */
#region Using directives


#endregion

namespace eXPerience
{
	internal enum VGAModes
	{
		Small = 0,
		Standard = 1
	}
}
