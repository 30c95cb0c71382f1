/*
 * Taskbar display mode. It is saved by member name, so names must stay stable.
 */
#region Using directives


#endregion

namespace eXPerience
{
	internal enum TaskBarVisibility
	{
		Visible,
		Hidden,
		AutoHide
	}
}
