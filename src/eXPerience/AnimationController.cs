using eXPerience;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class AnimationController : IShellItem, IPaintable
	{
		private HostWindow hostWindow;
		private Rectangle bounds;
		private int frameStep = 1;
		private int frameIndex = 0;
		private Image frameImage = null;
		private bool isRunning = false;
		private bool isReversed = false;
		private Color fillColor = Color.White;
		private ArrayList frames = new ArrayList();
		private int selectedIndex = -1;
		private Timer timer;
		private ConfigPanel configPanel;
		private ScheduleControl scheduleControl;
		private ItemQueueControl queueControl;
		public AnimationController()
		{
			this.InitializeAnimation();
			this.hostWindow = new HostWindow(SettingsForm.Instance.rootControl, this);
			this.timer = new Timer();
			this.timer.Interval = 1;
			this.timer.Tick += new EventHandler(this.OnAnimationTick);
		}
		~AnimationController()
		{
			if (this.frameImage != null)
			{
				this.frameImage.Dispose();
			}
		}
	}
}
