/*
 * Enumerates visible top-level windows that have a title by walking the Z-order. Each handle is
 * wrapped with actions that bring the window forward, ask it to close or minimize it.
 */
using System;

namespace Shell
{
	internal class WindowInfo
	{
		private string windowName = "";
		private string className = "";
		private IntPtr handle = IntPtr.Zero;
		private string text = "";
		private int processId = 0;

		public WindowInfo(IntPtr hWnd, string windowName, string className, int processID)
		{
			handle = hWnd;
			this.windowName = windowName;
			this.className = className;
			processId = processID;

			// Names are trimmed only when not null; a null name stays null, and ToString then
			// returns null.
			if (this.windowName != null)
			{
				this.windowName = this.windowName.Trim();
			}
			if (this.className != null)
			{
				this.className = this.className.Trim();
			}
		}

		public override string ToString()
		{
			return windowName;
		}

		internal IntPtr Handle
		{
			get { return handle; }
		}

		// the visible top-level windows with a title
		internal static WindowInfo[] GetTopLevelWindows()
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			System.Text.StringBuilder title = new System.Text.StringBuilder(NativeMethods.MaxPathLength);
			System.Text.StringBuilder windowClass = new System.Text.StringBuilder(NativeMethods.MaxPathLength);
			// Starts from the first window at the foreground window's Z-order level and follows
			// GW_HWNDNEXT until the handle is zero.
			IntPtr hWnd = NativeMethods.GetWindow(NativeMethods.GetForegroundWindow(), 0); // GW_HWNDFIRST
			while (hWnd != IntPtr.Zero)
			{
				// Both builders are reused, so their lengths are cleared before each read.
				title.Length = 0;
				windowClass.Length = 0;
				NativeMethods.GetWindowText(hWnd, title, title.Capacity);
				NativeMethods.GetClassName(hWnd, windowClass, windowClass.Capacity);
				if (NativeMethods.IsWindowVisible(hWnd) && title.Length > 0)
				{
					// The process id is not looked up here and is passed as 0.
					list.Add(new WindowInfo(hWnd, title.ToString(), windowClass.ToString(), 0));
				}
				hWnd = NativeMethods.GetWindow(hWnd, 2); // GW_HWNDNEXT
			}
			return (WindowInfo[])list.ToArray(typeof(WindowInfo));
		}

		internal void Activate()
		{
			NativeMethods.SetForegroundWindow(handle);
		}

		internal void Close()
		{
			// Posted, not sent: the call returns at once, and the window may still decline to
			// close.
			NativeMethods.PostMessage(handle, NativeMethods.CloseMessage, 0, 0); // WM_CLOSE
		}

		internal void Minimize()
		{
			NativeMethods.ShowWindow(handle, 6); // SW_MINIMIZE
		}
	}
}
