using eXPerience;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class AnimationController : IShellItem, IPaintable
	{
		/// <summary>
		/// Settings page for how menus open. Its fields hold the page's pending values; applied
		/// holds the loaded copy that Open reads.
		/// </summary>
		private HostWindow hostWindow;
		private Rectangle bounds;
		private int frameStep = 1;
		private int previewPercent = 0;
		private Image frameImage = null;
		private bool isRunning = false;
		private bool isReversed = false;
		private Color fillColor = Color.White;
		private ArrayList choiceNames = new ArrayList();
		private int selectedIndex = -1;
		private Timer timer;
		private ConfigPanel configPanel;
		private ScheduleControl scheduleControl;
		private ItemQueueControl queueControl;
		private AnimationController applied;
		public AnimationController()
		{
			this.InitializeAnimation();
			this.hostWindow = new HostWindow(SettingsForm.Instance.rootControl, this);
			// The timer stays off until the page opens, where its interval becomes 50 ms.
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
			this.choiceNames.Add("None");
			this.choiceNames.Add("Slide");
			this.choiceNames.Add("Unfold");
		}
		// The next frame of the preview: the menu opens, again and again.
		private void OnAnimationTick(object sender, EventArgs e)
		{
			// Wraps below 100: at step 5 the preview runs 0, 5, …, 95 and then 0 again; a step of
			// 25 shows four frames.
			this.previewPercent = (this.previewPercent + this.frameStep) % 100;
			this.hostWindow.Invalidate();
		}
		public string DisplayName
		{
			get { return "Animation"; }
		}
		public string GetModuleKey()
		{
			return "Animation";
		}
		public void Reset()
		{
			this.Initialize();
		}
		public void HandleSettingsEvent(Control sender, EventType eventType, object eventObject)
		{
			SettingsForm form = SettingsForm.Instance;
			switch (eventType)
			{
			case EventType.AfterDialogInit:
				form.ShowChoice(form.iconLabel, "Menus open", form.comboBox2, this.choiceNames.ToArray(), this.selectedIndex);
				// Speed is the percent added per frame, from 1 to 25.
				form.ShowNumber(form.sizeLabel, "Speed", form.numericUpDown1, 1, 25, this.frameStep);
				// 50 ms matches the Sleep in Open, so the preview keeps the real pace.
				this.timer.Interval = 50;
				this.timer.Enabled = true;
				return;
			case EventType.SelectedIndexChanged:
				// The index follows choiceNames: 0 None, 1 Slide, 2 Unfold.
				this.selectedIndex = (int)eventObject;
				return;
			case EventType.ValueChanged:
				this.frameStep = (int)eventObject;
				return;
			case EventType.AfterDialogClose:
				this.timer.Enabled = false;
				return;
			case EventType.OnDialogClose:
				// Saved values reach applied only when Initialize runs again.
				SettingsForm.SaveValues(eventObject, "Animation", this.selectedIndex, "AnimationStep", this.frameStep);
				return;
			}
		}
		// How menus open: sliding, five percent a frame where the registry has none.
		public void Initialize()
		{
			this.applied = null;
			this.selectedIndex = SettingsForm.LoadNumber("Animation", 1);
			this.frameStep = SettingsForm.LoadNumber("AnimationStep", 5);
			// applied was nulled first, so the clone's own applied is null rather than the
			// previous copy.
			this.applied = (AnimationController)base.MemberwiseClone();
		}
		// a menu opens the way loaded (not the page's pending one): its picture made, then its bounds grow a step each 50 ms frame
		internal void Open(Control menu)
		{
			Rectangle bounds = menu.Bounds;
			Bitmap picture = new Bitmap(bounds.Width, bounds.Height);
			Graphics graphics = Graphics.FromImage(picture);
			((IPaintable)menu).PaintContent(graphics, menu.ClientRectangle);
			graphics.Dispose();
			picture.Dispose();
			// At step 5 the frames are 5, 10, …, 95, one each 50 ms, about a second in all. None
			// (0) skips the loop.
			for (int percent = this.applied.frameStep; this.applied.selectedIndex > 0 && percent < 100; percent += this.applied.frameStep)
			{
				menu.Bounds = AnimationController.Frame(bounds, this.applied.selectedIndex, percent);
				// DoEvents lets pending messages run, since Sleep blocks the UI thread.
				Application.DoEvents();
				menu.Refresh();
				System.Threading.Thread.Sleep(50);
			}
			// The loop stops below 100, so the full bounds are set here.
			menu.Bounds = bounds;
		}
		// the part of bounds shown at percent: growing from the bottom (Slide, 1) or from the middle (Unfold, 2)
		private static Rectangle Frame(Rectangle bounds, int way, int percent)
		{
			Rectangle frame = bounds;
			if (way > 0)
			{
				// Example: at 25 percent a height of 200 gives 50. Slide puts Y at Bottom - 50;
				// Unfold puts it at Y + 75.
				frame.Height = bounds.Height * percent / 100;
				frame.Y = way == 1 ? bounds.Bottom - frame.Height : bounds.Y + (bounds.Height - frame.Height) / 2;
			}
			return frame;
		}
		public void Release()
		{
			this.timer.Enabled = false;
			this.hostWindow.CachedImage = null;
		}
		// The preview: a menu opening from the bottom (Slide) or from its middle (Unfold), the frame of the moment.
		public void PaintContent(Graphics g, Rectangle RotatedArea)
		{
			// The preview menu is the left half of the area, inset 4 px.
			this.bounds = new Rectangle(RotatedArea.X + 4, RotatedArea.Y + 4, RotatedArea.Width / 2, RotatedArea.Height - 8);
			g.DrawRectangle(AppSettings.BlackPen, AnimationController.Frame(this.bounds, this.selectedIndex, this.previewPercent));
		}
	}
}
