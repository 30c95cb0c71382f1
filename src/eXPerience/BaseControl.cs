/*
 * Base class for owner-drawn screens. It holds three child parts: rootControl for content, and
 * leftControl and rightControl for the frame's side edges. It can also show a vertical scroll bar.
 * UpdateLayout runs on every resize and whenever ShowFrame or ShowScrollBars is set. It sizes the
 * parts for the frame and for contentBounds, then renders the background, title strip and bottom
 * edge into one cached bitmap that OnPaint copies. Subclasses set contentBounds before calling
 * UpdateLayout so the scroll bar knows the content height. Scrolling then moves rootControl's
 * children by the change in value.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal abstract partial class BaseControl : OwnerDrawnControl, IImageProvider
	{
		protected static int defaultWidth = 0;
		protected static int defaultHeight = 0;
		protected OwnerDrawnControl leftControl;
		protected OwnerDrawnControl rightControl;
		protected bool isHovered = false;
		protected bool isFocused = false;
		protected HScrollBar horizontalScroll;
		protected VScrollBar verticalScroll;
		protected Rectangle contentBounds;
		protected Brush backBrush;
		protected IShellHost renderer = null;
		protected bool isEnabled = false;
		protected bool isVisible = true;
		protected bool isSelectable = true;
		protected bool isInteractive = true;
		protected Image overlayImage = null;
		protected Image shadowImage = null;
		internal bool isLayoutPending = false;
		internal bool isReady = false;
		internal OwnerDrawnControl rootControl;
		private Image cachedImage = null;
		private bool isDragging = false;
		private Point dragStart = Point.Empty;
		internal static Color backgroundColor = Color.FromArgb(236, 236, 236);
		internal static int instanceCounter = 0;
		private static int nextId = 0;
		private int scrollX = 0;
		private int scrollY = 0;
		private Image topImage;
		private Image middleImage;
		private Image bottomImage;
		private Rectangle dragBounds;
		private bool isScrolling = false;
		private Image scrollImage;
		private Rectangle scrollBounds;
		private bool showFrame = false;
		private bool showScrollBars = false;
		/// <summary>
		/// Height of the title strip and width of the side and bottom edges while the frame is
		/// shown; ListSwitcher subtracts the same values to fit its panel inside the frame.
		/// </summary>
		internal const int FrameTop = 18;
		internal const int FrameEdge = 3;
		public BaseControl()
		{
			// UpdateLayout uses the parts, the strip images and the scroll bar, so all three steps
			// must finish before the first resize or before a subclass sets ShowFrame or
			// ShowScrollBars.
			this.InitializeBase();
			this.InitializeImages();
			this.InitializeScrollBars();
		}
		~BaseControl()
		{
			this.ReleaseImages();
			if (this.cachedImage != null)
			{
				this.cachedImage.Dispose();
			}
			if (this.topImage != null)
			{
				this.topImage.Dispose();
			}
			if (this.middleImage != null)
			{
				this.middleImage.Dispose();
			}
			if (this.bottomImage != null)
			{
				this.bottomImage.Dispose();
			}
			if (this.scrollImage != null)
			{
				this.scrollImage.Dispose();
			}
		}
		protected override void OnResize(EventArgs e)
		{
			this.UpdateLayout();
			base.OnResize(e);
		}
		public new void BringToFront()
		{
			base.BringToFront();
			// With the taskbar set always on top, raising this screen raises the taskbar again so
			// it stays above it.
			if (AppSettings.Store.Settings.TaskBar.AlwaysOnTop)
			{
				AppSettings.Store.Desktop.Taskbar.BringToFront();
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// Nothing is drawn until UpdateLayout has built an image, which it skips while the
			// control has no usable area.
			if (this.cachedImage != null)
			{
				e.Graphics.DrawImage(this.cachedImage, 0, 0);
			}
		}
		private void InitializeBase()
		{
			this.leftControl = new OwnerDrawnControl();
			this.rootControl = new OwnerDrawnControl();
			this.rightControl = new OwnerDrawnControl();
			// All three parts share one paint handler and the same background; OnPartPaint tells
			// them apart by sender.
			foreach (OwnerDrawnControl part in new OwnerDrawnControl[] { this.rootControl, this.leftControl, this.rightControl })
			{
				part.Paint += new PaintEventHandler(this.OnPartPaint);
				part.BackColor = BaseControl.backgroundColor;
				base.Controls.Add(part);
			}
			this.BackColor = BaseControl.backgroundColor;
			this.backBrush = new SolidBrush(BaseControl.backgroundColor);
			BaseControl.instanceCounter++;
			BaseControl.nextId++;
		}
		private void InitializeImages()
		{
			// The strips are sized by the longer screen side so they cover the control in either
			// orientation; on a 240x320 screen the top strip is 320x18, the side strip 3x320 and
			// the bottom strip 320x3.
			int size = Math.Max(AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			this.topImage = new Bitmap(size, BaseControl.FrameTop);
			this.middleImage = new Bitmap(BaseControl.FrameEdge, size);
			this.bottomImage = new Bitmap(size, BaseControl.FrameEdge);
		}
		// The frame in the active theme: its border, the title's rows spread over the title colours.
		private void PaintImages(IColorSet colors)
		{
			foreach (Image image in new Image[] { this.topImage, this.middleImage, this.bottomImage })
			{
				Graphics graphics = Graphics.FromImage(image);
				graphics.Clear(colors[ThemeColors.DialogSelectedBorder]);
				// Only the top strip gets the shaded title rows; the other two stay the plain
				// border colour.
				for (int y = 0; image == this.topImage && y < BaseControl.FrameTop; y++)
				{
					// Row y takes colour DialogSelectedTitle1 + y*23/18, so row 0 uses offset 0,
					// row 9 offset 11 and row 17 offset 21.
					Pen pen = new Pen(colors[(int)ThemeColors.DialogSelectedTitle1 + y * 23 / BaseControl.FrameTop]);
					graphics.DrawLine(pen, 0, y, image.Width, y);
					pen.Dispose();
				}
				graphics.Dispose();
			}
		}
		private void InitializeScrollBars()
		{
			this.verticalScroll = new VScrollBar();
			// Hidden until UpdateLayout finds the content taller than the visible area.
			this.verticalScroll.Visible = false;
			this.verticalScroll.ValueChanged += new EventHandler(this.OnScroll);
			base.Controls.Add(this.verticalScroll);
		}
		private void ReleaseImages()
		{
			if (this.overlayImage != null)
			{
				this.overlayImage.Dispose();
			}
			if (this.shadowImage != null)
			{
				this.shadowImage.Dispose();
			}
		}
		// Lays out the frame, rootControl and the scroll bar for contentBounds, and draws the frame into the kept image.
		protected void UpdateLayout()
		{
			// Without the frame, edge and top are 0 and the area is the whole control; with it, a
			// 240x300 control gets the area (3, 18, 234, 279).
			int edge = this.showFrame ? BaseControl.FrameEdge : 0;
			int top = this.showFrame ? BaseControl.FrameTop : 0;
			Rectangle area = new Rectangle(edge, top, base.Width - edge - edge, base.Height - top - edge);
			// When nothing fits, the old image and part bounds are kept unchanged.
			if (area.Width <= 0 || area.Height <= 0)
			{
				return;
			}
			// Resetting the value raises ValueChanged when it was not already 0. OnScroll then
			// moves rootControl's children back by the old scrollY, so every layout starts
			// unscrolled.
			this.verticalScroll.Value = 0;
			// The bar appears only when scroll bars are enabled and the content set by the
			// subclass is taller than the area; it then takes its width from the area's right
			// side.
			bool scrolls = this.showScrollBars && this.contentBounds.Height > area.Height;
			this.verticalScroll.Visible = scrolls;
			if (scrolls)
			{
				area.Width -= this.verticalScroll.Width;
				this.verticalScroll.Bounds = new Rectangle(area.Right, area.Top, this.verticalScroll.Width, area.Height);
				// A scroll bar's largest reachable value is Maximum - LargeChange + 1, which here
				// is content height minus visible height. For example, 400 of content in a
				// 279-pixel area scrolls up to 121.
				this.verticalScroll.Maximum = this.contentBounds.Height - 1;
				this.verticalScroll.LargeChange = area.Height;
			}
			// The side parts run from below the title strip to the bottom; without the frame they
			// are zero wide.
			this.leftControl.Bounds = new Rectangle(0, top, edge, base.Height - top);
			this.rightControl.Bounds = new Rectangle(base.Width - edge, top, edge, base.Height - top);
			this.rootControl.Bounds = area;
			// A new image is built on each layout and the previous one is disposed only once the
			// new one is ready.
			Image image = new Bitmap(base.Width, base.Height);
			Graphics graphics = Graphics.FromImage(image);
			graphics.FillRectangle(this.backBrush, 0, 0, base.Width, base.Height);
			if (this.showFrame)
			{
				IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
				// The strips are repainted from the applied theme on every layout, so a theme
				// change shows at the next resize or frame change.
				this.PaintImages(colors);
				graphics.DrawImage(this.topImage, 0, 0);
				// The side edges are not drawn here; the left and right parts paint the middle
				// strip themselves in OnPartPaint.
				graphics.DrawImage(this.bottomImage, 0, base.Height - edge);
				SolidBrush brush = new SolidBrush(colors[ThemeColors.DialogSelectedTitleText]);
				graphics.DrawString(base.Text, AppSettings.MediumBoldFont, brush, 4f, 2f);
				brush.Dispose();
			}
			graphics.Dispose();
			if (this.cachedImage != null)
			{
				this.cachedImage.Dispose();
			}
			this.cachedImage = image;
			// Invalidate so OnPaint copies the new image.
			base.Invalidate();
		}
		protected internal bool ShowFrame
		{
			set
			{
				this.showFrame = value;
				this.UpdateLayout();
			}
		}
		protected internal bool ShowScrollBars
		{
			set
			{
				this.showScrollBars = value;
				this.UpdateLayout();
			}
		}
		public Image Picture
		{
			get { return this.cachedImage; }
		}
		private void OnPartPaint(object sender, PaintEventArgs e)
		{
			Control part = (Control)sender;
			// Side parts show the edge strip only while the frame is on; rootControl, and the side
			// parts without a frame, just clear to their back colour.
			if (part != this.rootControl && this.showFrame)
			{
				e.Graphics.DrawImage(this.middleImage, 0, 0);
				return;
			}
			e.Graphics.Clear(part.BackColor);
		}
		private void OnScroll(object sender, EventArgs e)
		{
			// Moving the bar from 0 to 40 gives offset -40, so every child moves up 40 pixels.
			int offset = this.scrollY - this.verticalScroll.Value;
			this.scrollY = this.verticalScroll.Value;
			foreach (Control control in this.rootControl.Controls)
			{
				control.Top += offset;
			}
			this.rootControl.Invalidate();
		}
	}
}
