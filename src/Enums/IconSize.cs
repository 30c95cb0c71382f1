/*
 * Icon size choice: Small is 0 and Large is 1.
 */
#region Using directives


#endregion

namespace eXPerience
{
	internal enum IconSize
	{
		Small = 0,
		Large = 1
	}
}
