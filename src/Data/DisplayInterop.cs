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
	}
}
