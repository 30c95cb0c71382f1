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
	}
}
