using eXPerience;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace Shell
{
	internal partial class MainTabs : BaseControl2, IShellHost
	{
		private static readonly MainTabs instance = new MainTabs();
		private ImageButton tabButton1;
		private ImageButton tabButton2;
		private ImageButton tabButton3;
		private ImageButton tabButton4;
		private ImageButton tabButton5;
		private bool pressed1 = false;
		private bool pressed2 = false;
		private bool pressed3 = false;
		private bool pressed4 = false;
		private bool pressed5 = false;
		private bool isOpen = false;
		private bool isClosing = false;
		private Rectangle tabBounds;
		private Rectangle contentBounds;
		private Rectangle buttonBounds;
		private bool showTabs = true;
		private bool isAnimating = false;
		private Timer animationTimer = new Timer();
		private int animationStep = 0;
		private Bitmap buffer;
		private TabNavigator navigator = null;
		private bool isSwitching = false;
		private TabID selectedTab = TabID.Exit;
		private MainTabs()
		{
			this.navigator = new TabNavigator(this);
			this.InitializeTabs();
			this.InitializeButtons();
		}
		public void ExNETController_EventHandler_OnTaskBarThemeItemChanged(object sender)
		{
			this.buffer = null;
			base.Invalidate();
		}
		public void HandleUpdate(object sender)
		{
			this.InitializeTabs();
			this.InitializeButtons();
			this.ExNETController_EventHandler_OnTaskBarThemeItemChanged(sender);
		}
		// the exit row's panel: title, choices, Cancel
		private void InitializeTabs()
		{
			int s = System.Math.Max(1, AppSettings.ScreenWidth / 240);
			base.Bounds = new Rectangle(8 * s, AppSettings.ScreenHeight / 2 - 50 * s, AppSettings.ScreenWidth - 16 * s, 100 * s);
			this.tabBounds = new Rectangle(0, 0, base.Width, 24 * s);
			this.contentBounds = new Rectangle(0, 24 * s, base.Width, 48 * s);
			this.buttonBounds = new Rectangle(base.Width - 60 * s, 76 * s, 56 * s, 20 * s);
		}
		// the choices side by side
		private void InitializeButtons()
		{
			string[] labels = new string[] { ShellMenu.ExitLabel, ShellMenu.PowerOffLabel, ShellMenu.SafeExitLabel, ShellMenu.SoftResetLabel, "Hard Reset" };
			ImageButton[] buttons = new ImageButton[labels.Length];
			int width = this.contentBounds.Width / labels.Length;
			for (int i = 0; i < labels.Length; i++)
			{
				buttons[i] = new ImageButton();
				buttons[i].Text = labels[i];
				buttons[i].Bounds = new Rectangle(i * width, this.contentBounds.Y, width, this.contentBounds.Height);
			}
			this.tabButton1 = buttons[0];
			this.tabButton2 = buttons[1];
			this.tabButton3 = buttons[2];
			this.tabButton4 = buttons[3];
			this.tabButton5 = buttons[4];
		}
	}
}
