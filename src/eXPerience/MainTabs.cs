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
	}
}
