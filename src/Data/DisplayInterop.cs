/*
 * Reads and sets the screen rotation by passing a hand-built DEVMODE byte array to
 * ChangeDisplaySettingsEx in coredll, the Windows CE core library. Setting uses CDS_RESET, and
 * reading uses CDS_TEST and takes the rotation back from the same buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using eXPerience;

namespace Shell
{
	internal class DisplayInterop
	{
		[DllImport("coredll.dll")]
		internal static extern CDSRet ChangeDisplaySettingsEx(
			string lpszDeviceName, 
			byte[] lpDevMode,
			IntPtr hwnd,
			CDSFlags dwflags,
			IntPtr lParam);

		// a DEVMODE of Windows CE (192 bytes) with dmSize, dmFields and dmDisplayOrientation set
		private static byte[] GetDeviceMode(DMD orientation)
		{
			byte[] deviceMode = new byte[192];
			BitConverter.GetBytes((short)deviceMode.Length).CopyTo(deviceMode, 68);
			BitConverter.GetBytes((int)DM_Fields.DM_DISPLAYORIENTATION).CopyTo(deviceMode, 72);
			// Offset 188 is written here and read back by GetOrientation, so both must use the
			// same offset.
			BitConverter.GetBytes((int)orientation).CopyTo(deviceMode, 188);
			return deviceMode;
		}

		internal static CDSRet SetOrientation(DMD orientation)
		{
			return ChangeDisplaySettingsEx(null, GetDeviceMode(orientation), IntPtr.Zero, CDSFlags.CDS_RESET, IntPtr.Zero);
		}

		// CDS_TEST fills in the current dmDisplayOrientation
		internal static DMD GetOrientation()
		{
			byte[] deviceMode = GetDeviceMode(DMD.DMDO_0);
			ChangeDisplaySettingsEx(null, deviceMode, IntPtr.Zero, CDSFlags.CDS_TEST, IntPtr.Zero);
			// The call's result is ignored, so if the buffer comes back unchanged this yields
			// DMDO_0, as written by GetDeviceMode.
			return (DMD)BitConverter.ToInt32(deviceMode, 188);
		}
	}
}
