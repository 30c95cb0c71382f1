/*
 * Runs the shell as one borderless full-screen form. Construction wires events and a message-only
 * window, Load builds the SplashHost behind a splash screen, and later repaint and layout requests
 * go to that host. Each activation starts a one-shot timer that hides the taskbar, the input panel
 * button and the start icon, and closing shows them again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Shell
{
	internal partial class ShellForm: Form, IShellHost 
	{


		private SplashHost splash;
		private bool firstActivation=true;
		private EventHandler activatedHandler;
		private EventHandler deactivateHandler;
		private Timer lockKeysTimer;
		private ShellMessageWindow messageWindow;
		private IntPtr windowHandle;
		private bool keysLocked=false;

		public ShellForm()
		{
			activatedHandler = new EventHandler(this.FormActivated);
			deactivateHandler = new EventHandler(this.FormDeactivated);
			messageWindow = new ShellMessageWindow(this);
			// InitializeComponent stores this form in AppSettings.Store, so other code can reach
			// it before Load runs, while splash is still null.
			InitializeComponent();
			this.Load += new EventHandler(this.FormLoad);
			this.Size = new Size(AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			this.Activated += activatedHandler;
			this.Deactivate += deactivateHandler;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormClosing);
			this.Resize += new System.EventHandler(this.FormResize);
			lockKeysTimer = new Timer();
			// 10 ms, one-shot: the tick handler turns the timer off, so the full-screen call runs
			// shortly after activation rather than inside it.
			lockKeysTimer.Interval = 10;
			lockKeysTimer.Tick += new EventHandler(this.LockKeysTimerTick);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		public struct WindowCaption
		{
			public string text;
		}

		private System.DateTime lastRefresh = RefreshClock.Time;
		
		private class ShellMessageWindow : MessageWindow
		{
			private ShellForm owner;
			
			public ShellMessageWindow(ShellForm parent)
			{
				owner = parent;
			}
			
			protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
			{
				switch(msg.Msg)
				{
					// Only the refresh message is acted on; all others are dropped.
					case NativeMethods.RefreshMessage:  // WM_USER + 1
						WindowMessageHook.Instance.Reload();
						break;
					default:
						break;
				}
			}
			
		}

		internal IntPtr MessageHandle
		{
			get { return this.messageWindow.Hwnd; }
		}

		internal StartupController Settings
		{
			get { return this.splash.Settings; }
		}

		internal SplashHost Desktop
		{
			get { return this.splash; }
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new ShellForm());
		}

		private void InitializeComponent()
		{
			AppSettings.Store = this;
			this.Text = AppSettings.ProductName;
			this.FormBorderStyle = FormBorderStyle.None;
			this.ControlBox = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Location = new Point(0, 0);
			this.KeyPreview = true;
		}

		private void FormLoad(object sender, EventArgs e)
		{
			this.windowHandle = this.Handle;
			SplashForm splashForm = new SplashForm();
			splashForm.Show();
			// Lets the splash form paint before SplashHost is built on this thread.
			Application.DoEvents();
			this.splash = new SplashHost(this, splashForm);
			this.HandleUpdate(this);
			splashForm.Close();
		}

		private void FormActivated(object sender, EventArgs e)
		{
			this.lockKeysTimer.Enabled = true;
		}

		private void FormDeactivated(object sender, EventArgs e)
		{
			this.lockKeysTimer.Enabled = false;
			// Cleared so the next activation hides the bars again.
			this.keysLocked = false;
		}

		private void LockKeysTimerTick(object sender, EventArgs e)
		{
			this.lockKeysTimer.Enabled = false;
			if (!this.keysLocked)
			{
				NativeMethods.SHFullScreen(this.windowHandle, 0x2A); // SHFS_HIDETASKBAR | SHFS_HIDESIPBUTTON | SHFS_HIDESTARTICON
				this.keysLocked = true;
			}
		}

		private new void FormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.lockKeysTimer.Enabled = false;
			NativeMethods.SHFullScreen(this.windowHandle, 0x15); // SHFS_SHOWTASKBAR | SHFS_SHOWSIPBUTTON | SHFS_SHOWSTARTICON
		}

		// a new screen size (orientation): laid out again
		private void FormResize(object sender, EventArgs e)
		{
			// Resize can fire before Load has built the host, for example when the constructor
			// sets Size, and this check skips those cases.
			if (this.splash != null)
			{
				this.HandleUpdate(this);
			}
		}

		/// <summary>
		/// Requires Load to have run, because splash is null before that.
		/// </summary>
		public void Repaint(object sender)
		{
			this.splash.Repaint(sender);
		}

		public void HandleUpdate(object sender)
		{
			this.splash.HandleUpdate(sender);
		}
	}
}
