// Stand-in for Microsoft.WindowsCE.Forms (.NET Compact Framework 2.0), which no registry serves:
// only the members that eXPerience uses. Each MessageWindow gets a handle of its own; a message sent to
// that handle with SendMessage reaches its WndProc, as the device's window manager would deliver it.
using System;
using System.Collections;

namespace Microsoft.WindowsCE.Forms
{
	public struct Message
	{
		public IntPtr HWnd;
		public int Msg;
		public IntPtr WParam;
		public IntPtr LParam;
		public IntPtr Result;

		public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
		{
			Message message = new Message();
			message.HWnd = hWnd;
			message.Msg = msg;
			message.WParam = wparam;
			message.LParam = lparam;
			return message;
		}
	}

	public class MessageWindow
	{
		private static Hashtable windows = new Hashtable();
		private static int lastHandle = 0x10000;
		private IntPtr hwnd;

		public MessageWindow()
		{
			lock (windows)
			{
				this.hwnd = new IntPtr(++lastHandle);
				windows[this.hwnd] = this;
			}
		}

		public IntPtr Hwnd
		{
			get { return this.hwnd; }
		}

		protected virtual void WndProc(ref Message m)
		{
		}

		public static void SendMessage(ref Message m)
		{
			MessageWindow window = (MessageWindow)windows[m.HWnd];
			if (window != null)
			{
				window.WndProc(ref m);
			}
		}
	}
}
