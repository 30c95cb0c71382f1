/*
 * Kinds of launchable item: file, folder, control panel applet or special entry.
 */
#region Using directives

using Microsoft.Win32;
using OpenNETCF.Diagnostics;

#endregion

namespace eXPerience
{
	internal enum ExecutableTypes
	{
		File = 0,
		Folder = 1,
		ControlPanelApplet = 2,
		SpecialItem = 3
	}
}
