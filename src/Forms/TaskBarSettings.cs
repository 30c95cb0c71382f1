/*
 * Taskbar settings page. It loads the bar's height, edge, visibility and options, lets the dialog
 * edit a working copy, previews that copy in miniature and saves it when the dialog closes.
 * Initialize copies the loaded values into applied, and the public getters read only that copy, so
 * the rest of the shell does not see edits in progress.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using eXPerience;

namespace Shell
{
	internal partial class TaskBarSettings : IShellItem, IPaintable
	{
		private int barHeight;
		private TaskBarAnchor anchor;
		private TaskBarVisibility visibility;
		private bool showClock;
		private bool showStartButton;
		private bool alwaysOnTop = false;
		private bool locked = false;
		private SolidBrush brush;
		private Rectangle bounds;
		private HostWindow host;
		// the values the shell was laid out with (loaded at start, after OK or Cancel); the page changes the others
		private TaskBarSettings applied;
		public TaskBarSettings()
		{
			this.brush = new SolidBrush(Color.Black);
			this.host = new HostWindow(SettingsForm.Instance.rootControl, this);
		}
		/// <summary>
		/// Every getter reads applied, so Initialize must run first; before that, applied is null.
		/// </summary>
		internal bool AlwaysOnTop
		{
			get { return this.applied.alwaysOnTop; }
		}
		internal TaskBarAnchor Anchor
		{
			get { return this.applied.anchor; }
		}
		internal bool ShowStartButton
		{
			get { return this.applied.showStartButton; }
		}
		internal int BarHeight
		{
			get { return this.applied.barHeight; }
		}
		internal TaskBarVisibility Visibility
		{
			get { return this.applied.visibility; }
		}
		internal bool ShowClock
		{
			get { return this.applied.showClock; }
		}
		public string DisplayName
		{
			get { return "Taskbar"; }
		}
		public string GetModuleKey()
		{
			return "TaskBar";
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
				// Fills the controls from the working copy; the height control allows 16 to 64.
				form.ShowChoice(form.behaviourLabel, "Anchor", form.comboBox3, Enum.GetNames(typeof(TaskBarAnchor)), (int)this.anchor);
				form.ShowChoice(form.visibilityLabel, "Visibility", form.comboBox4, Enum.GetNames(typeof(TaskBarVisibility)), (int)this.visibility);
				form.ShowNumber(form.sizeLabel, "Height", form.numericUpDown1, 16, 64, this.barHeight);
				form.ShowCheck(form.checkBox1, "Clock", this.showClock);
				form.ShowCheck(form.checkBox2, "Start button", this.showStartButton);
				form.ShowCheck(form.checkBox3, "Always on top", this.alwaysOnTop);
				return;
			case EventType.SelectedIndexChanged:
			case EventType.ValueChanged:
			case EventType.CheckedChanged:
				// All six controls are read on any change, so the working copy mirrors the whole
				// dialog. Only these cases reach the Invalidate after the switch.
				this.anchor = (TaskBarAnchor)form.comboBox3.SelectedIndex;
				this.visibility = (TaskBarVisibility)form.comboBox4.SelectedIndex;
				this.barHeight = (int)form.numericUpDown1.Value;
				this.showClock = form.checkBox1.Checked;
				this.showStartButton = form.checkBox2.Checked;
				this.alwaysOnTop = form.checkBox3.Checked;
				break;
			case EventType.OnDialogClose:
				// Enums are saved by name. Locked is written back as loaded, since the page has no
				// control for it.
				SettingsForm.SaveValues(eventObject, "TaskBarHeight", this.barHeight, "TaskBarAnchor", this.anchor.ToString(), "TaskBarVisibility", this.visibility.ToString(),
					"ShowClock", this.showClock, "ShowStartButton", this.showStartButton, "AlwaysOnTop", this.alwaysOnTop, "TaskBarLocked", this.locked);
				return;
			default:
				return;
			}
			this.host.Invalidate();
		}
		public void Initialize()
		{
			// Cleared first so the clone below does not keep a reference to an older snapshot.
			this.applied = null;
			this.barHeight = SettingsForm.LoadNumber("TaskBarHeight", 26);
			// Case is ignored, but a stored name that matches no member makes Enum.Parse throw.
			this.anchor = (TaskBarAnchor)Enum.Parse(typeof(TaskBarAnchor), SettingsForm.LoadValue("TaskBarAnchor", "Bottom").ToString(), true);
			this.visibility = (TaskBarVisibility)Enum.Parse(typeof(TaskBarVisibility), SettingsForm.LoadValue("TaskBarVisibility", "Visible").ToString(), true);
			// Defaults: height 26, bottom edge, visible, clock and start button on, always on top
			// and locked off.
			this.showClock = SettingsForm.LoadNumber("ShowClock", 1) != 0;
			this.showStartButton = SettingsForm.LoadNumber("ShowStartButton", 1) != 0;
			this.alwaysOnTop = SettingsForm.LoadNumber("AlwaysOnTop", 0) != 0;
			this.locked = SettingsForm.LoadNumber("TaskBarLocked", 0) != 0;
			// A shallow copy: value fields are duplicated, while brush and host are shared with
			// the working copy.
			this.applied = (TaskBarSettings)base.MemberwiseClone();
		}
		public void Release()
		{
			this.host.CachedImage = null;
		}
		// The preview: a small screen with the bar at its anchor, its start button and clock.
		public void PaintContent(Graphics g, Rectangle RotatedArea)
		{
			// Example: an area 108 high gives a 100-high screen. On a 240 by 320 display its width
			// is 100 * 240 / 320 = 75, centered.
			int height = RotatedArea.Height - 8;
			int width = height * AppSettings.ScreenWidth / AppSettings.ScreenHeight;
			this.bounds = new Rectangle(RotatedArea.X + (RotatedArea.Width - width) / 2, RotatedArea.Y + 4, width, height);
			this.brush.Color = Color.SteelBlue;
			g.FillRectangle(this.brush, this.bounds);
			// AutoHide still draws the bar; only Hidden leaves the screen empty.
			if (this.visibility == TaskBarVisibility.Hidden)
			{
				return;
			}
			// Scaled thickness, at least 4: height 26 on a 320-high display in a 100-high preview
			// gives 26 * 100 / 320 = 8.
			int size = Math.Max(4, this.barHeight * height / AppSettings.ScreenHeight);
			Rectangle bar = this.bounds;
			if (this.anchor == TaskBarAnchor.Left || this.anchor == TaskBarAnchor.Right)
			{
				bar.X = this.anchor == TaskBarAnchor.Left ? bar.X : bar.Right - size;
				bar.Width = size;
			}
			else
			{
				bar.Y = this.anchor == TaskBarAnchor.Top ? bar.Y : bar.Bottom - size;
				bar.Height = size;
			}
			// Bar colors come from the applied theme, not the one picked on the theme page.
			IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
			this.brush.Color = colors[ThemeColors.TaskBarBody];
			g.FillRectangle(this.brush, bar);
			Rectangle corner = new Rectangle(bar.X, bar.Y, Math.Min(bar.Width, size * 2), size);
			this.brush.Color = colors[ThemeColors.StartButton];
			if (this.showStartButton)
			{
				g.FillRectangle(this.brush, corner);
			}
			// Moves the block to the bar's far end: right for top and bottom bars, bottom for side
			// bars. The clock is drawn there.
			corner.Offset(bar.Width - corner.Width, bar.Height - size);
			this.brush.Color = colors[ThemeColors.SystemBarBody];
			if (this.showClock)
			{
				g.FillRectangle(this.brush, corner);
			}
		}
	}

}
