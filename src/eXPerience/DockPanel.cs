/*
 * Settings module for the left and top margins of the desktop icons. Initialize loads DockX and
 * DockY and clones itself into applied. Page edits change only the live fields and redraw the
 * half-size preview through hostWindow, and OK saves them. Margin, which GlobalSettings.GetBounds
 * reads, returns the applied copy.
 */
using System.Drawing;
using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal class DockPanel : IShellItem, IPaintable
	{
		private ShellItem topItem;
		private ShellItem bottomItem;
		private ShellItem leftItem;
		private ShellItem rightItem;
		/// <summary>
		/// Margins in pixels; the page limits each to 0 to 100.
		/// </summary>
		private int dockX = 0;
		private int dockY = 0;
		private HostWindow hostWindow;
		private DockPanel applied;
		public DockPanel()
		{
			this.topItem = new ShellItem();
			this.bottomItem = new ShellItem();
			this.leftItem = new ShellItem();
			this.rightItem = new ShellItem();
			// Draws the preview on the settings screen's content area through PaintContent.
			this.hostWindow = new HostWindow(SettingsForm.Instance.rootControl, this);
		}
		public string DisplayName
		{
			get { return "Desktop icons"; }
		}
		public string GetModuleKey()
		{
			return "Dock";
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
				form.ShowNumber(form.sizeLabel, "Margin left", form.numericUpDown1, 0, 100, this.dockX);
				form.ShowNumber(form.pathLabel, "Margin top", form.numericUpDown2, 0, 100, this.dockY);
				return;
			case EventType.ValueChanged:
				// Both spin boxes are reread on any change, and the preview is redrawn at once.
				this.dockX = (int)form.numericUpDown1.Value;
				this.dockY = (int)form.numericUpDown2.Value;
				this.hostWindow.Invalidate();
				return;
			case EventType.OnDialogClose:
				SettingsForm.SaveValues(eventObject, "DockX", this.dockX, "DockY", this.dockY);
				return;
			}
		}
		// The margins of the desktop icons from the screen's top left corner.
		public void Initialize()
		{
			// Cleared before cloning so the snapshot holds no reference to an older one.
			this.applied = null;
			this.dockX = SettingsForm.LoadNumber("DockX", 0);
			this.dockY = SettingsForm.LoadNumber("DockY", 0);
			this.applied = (DockPanel)base.MemberwiseClone();
		}
		// the margins the desktop shows (the loaded ones, not the page's pending ones)
		internal Point Margin
		{
			get { return new Point(this.applied.dockX, this.applied.dockY); }
		}
		public void Release()
		{
			// Drops the cached preview image.
			this.hostWindow.CachedImage = null;
		}
		// The preview: the desktop at half size with two rows of icons placed at the margins.
		public void PaintContent(Graphics g, Rectangle RotatedArea)
		{
			SolidBrush brush = new SolidBrush(Color.SteelBlue);
			g.FillRectangle(brush, RotatedArea);
			brush.Color = Color.White;
			for (int i = 0; i < 6; i++)
			{
				// Icon i sits in column i%3 and row i/3, 24 pixels apart, shifted by half the
				// margins; a left margin of 40 puts the first icon at x 2 + 20.
				g.FillRectangle(brush, RotatedArea.X + 2 + this.dockX / 2 + (i % 3) * 24, RotatedArea.Y + 2 + this.dockY / 2 + (i / 3) * 24, 16, 16);
			}
			brush.Dispose();
		}
	}
}
