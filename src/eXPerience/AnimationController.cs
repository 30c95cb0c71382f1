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
		private void InitializeAnimation()
		{
			this.frames.Add("None");
			this.frames.Add("Slide");
			this.frames.Add("Unfold");
		}
		// The next frame of the preview: the menu opens, again and again.
		private void OnAnimationTick(object sender, EventArgs e)
		{
			this.frameIndex = (this.frameIndex + this.frameStep) % 100;
			this.hostWindow.Invalidate();
		}
		public string DisplayName
		{
			get { return "Animation"; }
		}
		public string GetColorSchemeControlKey()
		{
			return "Animation";
		}
		public void Reset()
		{
			this.Initialize();
		}
		public void ExpDialogMod_EventHandler_OnSetFontSchemeStyle(Control sender, EventType eventType, object eventObject)
		{
			SettingsForm form = SettingsForm.Instance;
			switch (eventType)
			{
			case EventType.AfterDialogInit:
				form.ShowChoice(form.iconLabel, "Menus open", form.comboBox2, this.frames.ToArray(), this.selectedIndex);
				form.ShowNumber(form.sizeLabel, "Speed", form.numericUpDown1, 1, 25, this.frameStep);
				this.timer.Interval = 50;
				this.timer.Enabled = true;
				return;
			case EventType.SelectedIndexChanged:
				this.selectedIndex = (int)eventObject;
				return;
			case EventType.ValueChanged:
				this.frameStep = (int)eventObject;
				return;
			case EventType.AfterDialogClose:
				this.timer.Enabled = false;
				return;
			case EventType.OnDialogClose:
				SettingsForm.SaveValues(eventObject, "Animation", this.selectedIndex, "AnimationStep", this.frameStep);
				return;
			}
		}
		// How menus open: sliding, five percent a frame where the registry has none.
		public void Initialize()
		{
			this.selectedIndex = SettingsForm.LoadNumber("Animation", 1);
			this.frameStep = SettingsForm.LoadNumber("AnimationStep", 5);
		}
		public void Release()
		{
			this.timer.Enabled = false;
			this.hostWindow.dua = null;
		}
		// The preview: a menu opening from the bottom (Slide) or from its middle (Unfold), the frame of the moment.
		public void Paint_Dialog_Plugin_OwnerDraw(Graphics g, Rectangle RotatedArea)
		{
			this.bounds = new Rectangle(RotatedArea.X + 4, RotatedArea.Y + 4, RotatedArea.Width / 2, RotatedArea.Height - 8);
			Rectangle frame = this.bounds;
			if (this.selectedIndex > 0)
			{
				frame.Height = this.bounds.Height * this.frameIndex / 100;
				frame.Y = this.selectedIndex == 1 ? this.bounds.Bottom - frame.Height : this.bounds.Y + (this.bounds.Height - frame.Height) / 2;
			}
			g.DrawRectangle(AppSettings.BlackPen, frame);
		}
	}
}
