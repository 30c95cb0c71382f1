/*
 * Plugin border choice: normal, thin or none, numbered 0 to 2.
 */
#region Using directives


#endregion

namespace eXPerience
{
	internal enum PluginBorderStyles
	{
		Normal = 0,
		Thin = 1,
		None = 2
	}
}
