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
			InitializeComponent();
			this.Load += new EventHandler(this.FormLoad);
			this.Size = new Size(AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			this.Activated += activatedHandler;
			this.Deactivate += deactivateHandler;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormClosing);
			this.Resize += new System.EventHandler(this.FormResize);
			lockKeysTimer = new Timer();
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

		private System.DateTime lastRefresh = RefreshClock.dtj;
		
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
					case 1025:  // WM_USER + 1
						WindowMessageHook.ddn.hu();
						break;
					default:
						break;
				}
			}
			
		}

	}
}
