using eXPerience;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class StartupController : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private Rectangle progressBounds;
		private IShellHost host = null;
		private int currentStep = 0;
		internal bool step1Done = false;
		internal bool step2Done = false;
		internal bool step3Done = false;
		internal bool step4Done = false;
		internal bool step5Done = false;
		internal bool step6Done = false;
		internal bool step7Done = false;
		internal bool step8Done = false;
		internal bool step9Done = false;
		internal bool step10Done = false;
		private IShellItem currentItem;
		private TaskBarSettings taskBarSettings;
		private DockPanel dockPanel;
		private AnimationController animationController;
		private WaitStep waitStep;
		private ProgressStep progressStep;
		private ThemeCatalog themeCatalog;
		private ThemeSettings themeSettings;
		private ClockStep clockStep;
		private Toolbar toolbar;
		private HomeScreen homeScreen;
		private OrientationSettings orientationSettings;
		public StartupController(SplashForm splashScreen)
		{
			this.InitializeSplash(splashScreen);
			this.InitializeSteps();
			SettingsForm.Instance.IsModified = false;
		}
	}
}
