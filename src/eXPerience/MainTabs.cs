/*
 * Singleton owner-drawn panel for the exit choices. InitializeTabs sizes it, centred on the
 * screen, and splits it into title, content and button areas. InitializeButtons lays out five
 * ImageButtons side by side in the content area. HandleUpdate runs both again and then Repaint,
 * which drops the buffer and invalidates, so a change of screen size gets a fresh layout. The
 * TabNavigator made first in the constructor gives it one entry per exit choice.
 */
using eXPerience;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace Shell
{
	internal partial class MainTabs : OwnerDrawnControl, IShellHost
	{
		private static readonly MainTabs instance = new MainTabs();
		private ImageButton exitButton;
		private ImageButton powerOffButton;
		private ImageButton safeExitButton;
		private ImageButton softResetButton;
		private ImageButton hardResetButton;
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
		public void Repaint(object sender)
		{
			// Clearing the buffer makes the next paint build it again.
			this.buffer = null;
			base.Invalidate();
		}
		public void HandleUpdate(object sender)
		{
			this.InitializeTabs();
			this.InitializeButtons();
			this.Repaint(sender);
		}
		// the exit row's panel: title, choices, Cancel
		private void InitializeTabs()
		{
			// Scale 1 for screens up to 479 wide and 2 from 480, never below 1. At scale 1 on
			// 240x320 the panel is (8, 110, 224, 100) and the Cancel area is (164, 76, 56, 20).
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
			// Each button gets an equal share; 224/5 = 44, leaving 4 pixels unused at the right.
			int width = this.contentBounds.Width / labels.Length;
			for (int i = 0; i < labels.Length; i++)
			{
				buttons[i] = new ImageButton();
				buttons[i].Text = labels[i];
				// New buttons are made on every call, placed in the content area's row.
				buttons[i].Bounds = new Rectangle(i * width, this.contentBounds.Y, width, this.contentBounds.Height);
			}
			this.exitButton = buttons[0];
			this.powerOffButton = buttons[1];
			this.safeExitButton = buttons[2];
			this.softResetButton = buttons[3];
			this.hardResetButton = buttons[4];
		}
	}
}
