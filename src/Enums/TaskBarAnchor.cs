/*
 * Taskbar edge. Settings store the member name, so renaming a member makes saved values fail to
 * parse.
 */
#region Using directives


#endregion

namespace eXPerience
{
	internal enum TaskBarAnchor
	{
		Left,
		Top,
		Right,
		Bottom
	}
}
