/*
 * Builds and initialises every settings module in a fixed order while the splash shows the
 * progress, then gives access to them. Modules returns all eleven in that order, for the settings
 * page list and the OK and Cancel loops; named properties give the ones other code reads. As a
 * panel, it passes every event to the module initialised last and redraws by invalidating the
 * settings screen.
 */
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
		private SplashForm splash;
		public StartupController(SplashForm splashScreen)
		{
			this.InitializeSplash(splashScreen);
			this.InitializeSteps();
			// After loading, OK stays disabled until something is edited.
			SettingsForm.Instance.IsModified = false;
		}
		internal IShellItem[] Modules
		{
			get
			{
				// A new array each call; its order is both the load order and the order of the
				// settings pages.
				return new IShellItem[] { this.taskBarSettings, this.dockPanel, this.animationController, this.waitStep, this.progressStep, this.themeCatalog, this.themeSettings, this.clockStep, this.toolbar, this.homeScreen, this.orientationSettings };
			}
		}
		internal TaskBarSettings TaskBar
		{
			get { return this.taskBarSettings; }
		}
		internal Toolbar FastLinks
		{
			get { return this.toolbar; }
		}
		internal ThemeCatalog ColorThemes
		{
			get { return this.themeCatalog; }
		}
		internal HomeScreen StartButton
		{
			get { return this.homeScreen; }
		}
		internal ClockStep Clock
		{
			get { return this.clockStep; }
		}
		internal DockPanel Dock
		{
			get { return this.dockPanel; }
		}
		internal ThemeSettings Texts
		{
			get { return this.themeSettings; }
		}
		internal AnimationController Animation
		{
			get { return this.animationController; }
		}
		public Rectangle Bounds
		{
			get { return this.bounds; }
		}
		public IShellHost Host
		{
			get { return this.host; }
			set { this.host = value; }
		}
		private void InitializeSplash(SplashForm splashScreen)
		{
			this.splash = splashScreen;
			this.bounds = splashScreen.ClientRectangle;
		}
		// each settings module loaded, one step of the splash each
		private void InitializeSteps()
		{
			// All modules are built before any is initialised; some constructors already use
			// SettingsForm.Instance.
			this.taskBarSettings = new TaskBarSettings();
			this.dockPanel = new DockPanel();
			this.animationController = new AnimationController();
			this.waitStep = new WaitStep();
			this.progressStep = new ProgressStep();
			this.themeCatalog = new ThemeCatalog();
			this.themeSettings = new ThemeSettings();
			this.clockStep = new ClockStep();
			this.toolbar = new Toolbar();
			this.homeScreen = new HomeScreen();
			this.orientationSettings = new OrientationSettings();
			IShellItem[] modules = this.Modules;
			foreach (IShellItem item in modules)
			{
				this.currentStep++;
				this.currentItem = item;
				// Progress is the share of modules reached so far: the third of eleven shows 27
				// percent.
				this.splash.ShowStep(item.DisplayName, this.currentStep * 100 / modules.Length);
				item.Initialize();
			}
		}
		public void Invalidate()
		{
			if (this.host != null)
			{
				this.host.HandleUpdate(this);
			}
		}
		public void ApplyThemeColors()
		{
			this.Invalidate();
		}
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			// After loading, currentItem is the last module in Modules, OrientationSettings.
			this.currentItem.HandleSettingsEvent(item, eventType, eventObject);
			return true;
		}
		public void Repaint(object sender)
		{
			this.HandleUpdate(sender);
		}
		public void HandleUpdate(object sender)
		{
			// Both redraw requests invalidate the settings screen.
			SettingsForm.Instance.Invalidate();
		}
	}
}
